/*
 * Fills the description panel for one item with its translated name and text plus its icon. It
 * then marks the item as viewed in the save data, saving only when the flag actually changes.
 * Finally it refreshes every menu tile so that their stars update.
 */
using System.Linq;
using UnityEngine;

public class MainMenuCollectionItemDescription : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel DescriptionLabel;
    public UISprite Icon;

    private CollectionItem _item;

    public void SetItem(CollectionItem item)
    {
        _item = item;
        NameLabel.text = TranslationManager.Instance.GetTranslation(item.Name);
        DescriptionLabel.text = TranslationManager.Instance.GetTranslation(item.Description);
        Icon.spriteName = item.Sprite;
        MarkItemAsViewed();
    }

    public void MarkItemAsViewed()
    {
        if (SaveManager.CollectedItems.Any(pair => pair.Key == _item.ItemId))
        {
            // First returns an entry with the same key as the item id, so this reads and writes
            // that item's viewed flag.
            if (SaveManager.CollectedItems[SaveManager.CollectedItems.First(pair => pair.Key == _item.ItemId).Key] == false)
            {
                SaveManager.CollectedItems[SaveManager.CollectedItems.First(pair => pair.Key == _item.ItemId).Key] = true;
                SaveManager.Save();
            }
        }
        foreach (var menuCollectionItem in FindObjectsOfType<MainMenuCollectionItem>())
        {
            menuCollectionItem.Refresh();
        }
    }
}
