/*
 * Button whose Save only logs messages. Awake deactivates its object outside debug builds.
 */
using UnityEngine;

public class DebugSaveBtn : MonoBehaviour {
    public GameObject CollectionItemIconGo;
    public GameObject WhiteShieldGo;
    public UISprite iconUiSprite;
    public UILabel DeathCauseUiLabel;
    public UILabel CollectionItemUiLabel;
    public GameObject SaveButton;
    public GameObject PleaseWaitMessageGo;
    private CollectItemScript _item;
    private CauseOfDeath _cause;


    private void Awake() {
        if (!Debug.isDebugBuild) {
            NGUITools.SetActive(gameObject, false);
        }
    }

    public void Save() {
		Debug.Log("save");
		Debug.Log("purchase init");
    }
}
