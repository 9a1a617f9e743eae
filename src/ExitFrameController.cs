/*
 * Exit quits the application; Cancel just hides this dialog object.
 */
using UnityEngine;

public class ExitFrameController : MonoBehaviour {
    private void Start() { }

    public void Exit() {
        Application.Quit();
    }

    public void Cancel() {
        gameObject.SetActive(false);
    }
}
