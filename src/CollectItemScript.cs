/*
 * Collectible pickup: a click within the player's use range, while the object is active, runs the
 * shared pickup handling, registers this item on the player and plays the HUD locket animation at
 * this position.
 */
using UnityEngine;
public class CollectItemScript : PickableItem
{
    public string ItemId;
    private GameplayHudController _hudCtrl;

    // Use this for initialization
    void Start () {
        Awake();
        _hudCtrl = FindObjectOfType<GameplayHudController>();
    }

    public void OnMouseUpAsButton()
    {
        if (AdditionalFunctionality.SqrDistanceTo(transform.position, Player.CachedTransform.position) < Player.UseRange * Player.UseRange && gameObject.activeInHierarchy)
        {
            base.OnMouseUpAsButton();
            Player.GetCollectItem = this;
            // Stops any running locket animation so that only one plays at a time.
            _hudCtrl.StopCoroutine("AnimateLocket");
            _hudCtrl.StartCoroutine("AnimateLocket", this.transform.position);
        }
    }
}
