/*
 * Heal pickup: a click within use range, while the object is active, runs the shared pickup
 * handling, adds HealAmount to player health capped at 100, and flashes the HUD if one exists.
 */
using UnityEngine;

public class HealScript : PickableItem
{
    [Range(1, 99)]
    public int HealAmount;

    

	// Use this for initialization
    public void Start()
    {
        Awake();
    }

    public void OnMouseUpAsButton()
    {
        if (AdditionalFunctionality.SqrDistanceTo(transform.position, Player.CachedTransform.position) < Player.UseRange * Player.UseRange && gameObject.activeInHierarchy)
        {
            base.OnMouseUpAsButton();
            Player.Hp += HealAmount;
            // For example, 90 plus 25 gives 115, which is clamped to 100.
            if (Player.Hp > 100)
                Player.Hp = 100;
            var hud = FindObjectOfType<GameplayHudController>();
            if (hud != null)
            {
                hud.HealthPickupFlash();
            }
        }
    }


}
