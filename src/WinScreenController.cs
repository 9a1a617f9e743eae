/*
 * Fills the win screen with the collectible found in the level. SetItem looks the item up by id in
 * CollectionManagerBase.Items. On a match it plays a reveal (a white shield tween, then the item's
 * sprite) and sets the got-item text. With no item it shows a no-item text instead. Awake hides
 * the screen, registers Instance and subscribes to collection saves, switching the label to the
 * all-collected text when the collection is complete.
 */
using UnityEngine;
using System.Linq;

public class WinScreenController : MonoBehaviour
{
    public UISprite IconUiSprite;
    public GameObject CollectionItemIconGo;
    public GameObject WhiteShieldGo;
    public UILabel ItemDescriptionLabel;

    public static WinScreenController Instance;

    private AudioSource AS;
    private System.Action<bool> _onItemSaved;

    public void Awake()
    {
        AS = GetComponent<AudioSource>();

        Instance = this;
        NGUITools.SetActive(gameObject, false);
        // The handler is stored in a field while it is subscribed, so OnDestroy can remove that
        // same delegate.
        SaveManager.OnCollectionItemSaved += _onItemSaved = item =>
        {
            if (!item)
            {
                return;
            }

            // True only when every catalogue id is a key in CollectedItems. An empty catalogue
            // also counts as complete. This may overwrite the text SetItem set.
            if (CollectionManagerBase.Items.All(collectionItem =>
                SaveManager.CollectedItems.Any(pair => pair.Key == collectionItem.ItemId)))
            {
                Debug.Log("WinScreen_AllItemsCollected");
                ItemDescriptionLabel.text = TranslationManager.Instance.GetTranslation("WinScreen_AllItemsCollected");
            }
        };
    }

    private void OnDestroy()
    {
        SaveManager.OnCollectionItemSaved -= _onItemSaved;
    }

    public void SetItem(CollectItemScript item)
    {
        if (item != null)
        {
            var source = CollectionManagerBase.Items.FirstOrDefault(collectionItem => collectionItem.ItemId == item.ItemId);
            // An id not in the catalogue returns early and leaves the previous icon and text in
            // place.
            if (source == null)
            {
                return;
            }

            IconUiSprite.gameObject.SetActive(false);
            CollectionItemIconGo.SetActive(true);
            WhiteShieldGo.SetActive(true);


            SoundManager.MuteSFX(false);
            SoundManager.PlaySFX(AS, SoundManager.Load("CollectOpen"));

            var alphatween = WhiteShieldGo.GetComponent<TweenAlpha>();
            // Two stages: when the shield's alpha tween finishes, the item icon is swapped in and
            // the handler is replaced by one that hides the shield after the reverse fade.
            // Clearing inside each handler stops it from firing again.
            alphatween.AddOnFinished(delegate ()
            {
                IconUiSprite.gameObject.SetActive(true);
                CollectionItemIconGo.SetActive(false);
                alphatween.onFinished.Clear();
                alphatween.AddOnFinished(() =>
                {
                    WhiteShieldGo.SetActive(false);
                    alphatween.onFinished.Clear();
                });
                alphatween.PlayReverse();
            });
            
            

            IconUiSprite.spriteName = source.Sprite;
            Debug.Log("WinScreen_GotItem");
            ItemDescriptionLabel.text = TranslationManager.Instance.GetTranslation("WinScreen_GotItem");
        }
        else
        {
            Debug.Log("WinScreen_NoItemFound");
           ItemDescriptionLabel.text = TranslationManager.Instance.GetTranslation("WinScreen_NoItemFound");
            IconUiSprite.gameObject.SetActive(true);
            CollectionItemIconGo.SetActive(false);
            WhiteShieldGo.SetActive(false);
            // Clears the sprite name left by an earlier item.
            IconUiSprite.spriteName = null;
        }
    }
}
