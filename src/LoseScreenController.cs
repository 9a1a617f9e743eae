/*
 * Fills in and drives the lose screen. SetParams shows the death cause and the state of the
 * level's collectible, and Save buys that item through Purchaser. On success the item is added to
 * the save, and SetParams runs again without animation, which greys the save button. Awake sets
 * Instance and hides the screen until it is shown.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class LoseScreenController : MonoBehaviour {
    public GameObject CollectionItemIconGo;
    public GameObject WhiteShieldGo;
    public UISprite iconUiSprite;
    public UILabel DeathCauseUiLabel;
    public UILabel CollectionItemUiLabel;
    public GameObject SaveButton;
    public GameObject PleaseWaitMessageGo;
    public static LoseScreenController Instance;
    private CollectItemScript _item;
    private CauseOfDeath _cause;

    private void Awake() {
        Instance = this;
        NGUITools.SetActive(gameObject, false);
    }

    public void SetParams(CollectItemScript item, CauseOfDeath cause, bool showLocketAnimation) {
        // The button is re-enabled on each call. It is then greyed on every path except an item
        // that is in the collection list and not yet saved.
        SaveButton.GetComponent<UIButton>().enabled = true;
        SaveButton.GetComponent<UISprite>().color = Color.white;

        _item = item;
        _cause = cause;
        // Causes other than Insane and Slender fall back to the default text.
        switch (cause) {
            case CauseOfDeath.Insane:
                DeathCauseUiLabel.text = TranslationManager.Instance.GetTranslation("LoseScreen_Insane");
                break;
            case CauseOfDeath.Slender:
                DeathCauseUiLabel.text = TranslationManager.Instance.GetTranslation("LoseScreen_Slender");
                break;
            default:
                DeathCauseUiLabel.text = TranslationManager.Instance.GetTranslation("LoseScreen_DefaultDeathText");
                break;
        }

        if (item != null) {
            // An ItemId missing from the collection list falls through to the no-item branch
            // below.
            CollectionItem collitem =
                CollectionManagerBase.Items.FirstOrDefault(collectionItem => collectionItem.ItemId == item.ItemId);
            if (collitem != null) {
                // The white shield fades while the closed icon shows. When the fade ends, the real
                // icon replaces it, and the shield fades back out, hides and clears its handler.
                if (showLocketAnimation) {
                    iconUiSprite.gameObject.SetActive(false);
                    CollectionItemIconGo.SetActive(true);
                    WhiteShieldGo.SetActive(true);
                    SoundManager.PlaySFX(SoundManager.Load("CollectOpen"));
                    TweenAlpha alphatween = WhiteShieldGo.GetComponent<TweenAlpha>();
                    alphatween.AddOnFinished(new EventDelegate.Callback(() => {
                        iconUiSprite.gameObject.SetActive(true);
                        CollectionItemIconGo.SetActive(false);
                        alphatween.onFinished.Clear();
                        alphatween.AddOnFinished(new EventDelegate.Callback(() => {
                            WhiteShieldGo.SetActive(false);
                            alphatween.onFinished.Clear();
                        }));
                        alphatween.PlayReverse();
                    }));
                }
                else {
                    iconUiSprite.gameObject.SetActive(true);
                    CollectionItemIconGo.SetActive(false);
                    WhiteShieldGo.SetActive(false);
                }
                iconUiSprite.spriteName = collitem.Sprite;
                CollectionItemUiLabel.text = SaveManager.CollectedItems.Any(pair => pair.Key == collitem.ItemId)
                    ? TranslationManager.Instance.GetTranslation("LoseScreen_AlreadyHaveItem")
                    : TranslationManager.Instance.GetTranslation("LoseScreen_SaveItem");
                // An uncollected item leaves the save button enabled; an already collected one
                // greys it.
                if (SaveManager.CollectedItems.All(pair => pair.Key != collitem.ItemId))
                    return;
                SaveButton.GetComponent<UIButton>().enabled = false;
                SaveButton.GetComponent<UISprite>().color = Color.gray;
                return;
            }
        }
        SaveButton.GetComponent<UIButton>().enabled = false;
        SaveButton.GetComponent<UISprite>().color = Color.gray;
        // With no usable item, the label tells whether some listed item is still missing from the
        // save or all are collected.
        CollectionItemUiLabel.text =TranslationManager.Instance.GetTranslation(!CollectionManagerBase.Items.All(collectionItem => SaveManager.CollectedItems.Any(pair => pair.Key == collectionItem.ItemId))
                ? "LoseScreen_NoItemFound"
                : "LoseScreen_AllItemsCollected");
        iconUiSprite.gameObject.SetActive(true);
        CollectionItemIconGo.SetActive(false);
        WhiteShieldGo.SetActive(false);
        iconUiSprite.spriteName = null;
    }

    public void Save() {
        Debug.Log("save");
        // Does nothing without an item or before Purchaser is initialized.
        if (_item == null)
            return;
        if (Purchaser.Instance.IsInitialized()) {
            NGUITools.SetActive(PleaseWaitMessageGo, true);
			Debug.Log("in-app");

            Purchaser.Instance.OnFail = () => {
                NGUITools.SetActive(PleaseWaitMessageGo, false);
            };

            Purchaser.Instance.OnPurchase = () => {
                SaveManager.AddItem(_item);
                SetParams(_item, _cause, false);
                NGUITools.SetActive(PleaseWaitMessageGo, false);
            };
            // The purchase request waits one frame, after the wait message is activated.
            StartCoroutine(wait1frame(() => {
                Purchaser.Instance.BuyProductID(Purchaser.save_item);
            }));
        }
    }

    private IEnumerator wait1frame(Action action) {
        yield return null;
        action();
    }
}
