/*
 * Deactivates its object on Awake when marked PAIDOnly; FREEOnly objects stay active.
 */
using UnityEngine;

public class FREEPAIDObject : MonoBehaviour {
    public FREEPAID AppearIn;

    private void Awake() {
        if (AppearIn == FREEPAID.PAIDOnly) gameObject.SetActive(false);
    }

    public enum FREEPAID {
        PAIDOnly,
        FREEOnly
    }
}
