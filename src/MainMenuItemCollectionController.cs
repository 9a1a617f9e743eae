/*
 * Builds the collection menu grid on start, creating one tile per config item. It hides the
 * description panel by fading it out and deactivating it once the fade finishes.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainMenuItemCollectionController : MonoBehaviour
{
    public GameObject ItemDescriptionPanel;
    public GameObject MenuCollectionItemPrefab;
    public UIScrollView ScrollableArea;
    public Transform ContentContainer;

    public int VertCount;
    public float Offset;
    public float Delta;

    public bool DebugItem = false;
	// Use this for initialization
	void Start () {
        // Создает итемы и назначает каждому из них данные из коллекционного менеджера
	    for (int i = 0; i < CollectionManagerBase.Items.Count; i++)
	    {
	        var item = CollectionManagerBase.Items[i];
            var newItem = NGUITools.AddChild(ContentContainer.gameObject, MenuCollectionItemPrefab);
            
            // Tiles fill columns of VertCount from top to bottom. With VertCount 3, index 4 lands
            // in column 1 (4/3) and, since -4 % 3 is -1, one Delta below the first row.
            newItem.transform.localPosition = new Vector3(Offset + (i / VertCount) * Delta,-Offset + Delta * ((-i) % VertCount), 0);
	        newItem.GetComponent<UIWidget>().depth = 4;
	        var component = newItem.GetComponent<MainMenuCollectionItem>();
	        // Debug display is honoured only while running inside the editor.
	        component.Initialize(item, ScrollableArea, ItemDescriptionPanel,DebugItem && Application.isEditor);
	    }
	}

    public void HideItemDescription()
    {
        var descriptionController = FindObjectOfType<MainMenuCollectionItemDescription>();
        var tween = descriptionController.GetComponent<TweenAlpha>();
        tween.onFinished = new List<EventDelegate>
        {
            new EventDelegate(() =>
            {
                NGUITools.SetActive(ItemDescriptionPanel, false);
                // The callback removes itself, so later tweens on this object do not hide the
                // panel again.
                tween.onFinished = new List<EventDelegate>();
            })
        };

        tween.PlayReverse();
    }
}
