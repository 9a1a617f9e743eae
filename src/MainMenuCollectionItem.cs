/*
 * Menu tile for one collection entry. It shows the item's sprite only once the item is collected,
 * or in debug mode. A star marks items that are collected but not yet viewed, and clicking the
 * tile opens the description panel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MainMenuCollectionItem : MonoBehaviour
{
    public UISprite Sprite;
    public GameObject Star;

    private bool _debugItem;
    private CollectionItem _item;
    private GameObject _itemDescriptionPanel;

    public void Initialize(CollectionItem collectionItem, UIScrollView scrollView, GameObject descriptionPanel, bool debug)
    {
        _item = collectionItem;
        _debugItem = debug;
        Refresh();
        GetComponent<UIDragScrollView>().scrollView = scrollView;
        _itemDescriptionPanel = descriptionPanel;
    }
    public void Refresh()
    {
        Sprite.spriteName = SaveManager.CollectedItems.ContainsKey(_item.ItemId) || _debugItem
            ? _item.Sprite
            : "unknownItem";
        if (SaveManager.CollectedItems.Any(pair => pair.Key == _item.ItemId))
        {
            // The saved value is the viewed flag, so the star shows only while a collected item's
            // flag is false.
            Star.SetActive(!SaveManager.CollectedItems.First(pair => pair.Key == _item.ItemId).Value);
        }
        else
        {
            Star.SetActive(false);
        }
       
    }

    public void ShowItemDescription()
    {

        // Uncollected items have no description to show unless debug mode is set.
        if (!SaveManager.CollectedItems.ContainsKey(_item.ItemId) && !_debugItem)
            return;

        NGUITools.SetActive(_itemDescriptionPanel, true);
        var collectionItemDescription = GameObject.FindObjectOfType<MainMenuCollectionItemDescription>();
        collectionItemDescription.SetItem(_item);
        var tweenAlpha = _itemDescriptionPanel.GetComponent<TweenAlpha>();
        // Drops any finish callbacks, so the forward fade runs with none attached.
        tweenAlpha.onFinished = new List<EventDelegate>();
        tweenAlpha.PlayForward();
    }
}
