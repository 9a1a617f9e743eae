/*
 * Key pickup: a click runs the shared pickup handling first. If the player is within use range, it
 * then adds a key and plays the HUD key animation. At four keys it may play a voice line, and
 * reaching the key maximum wins the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyScript : PickableItem
{
    

    private GameplayHudController _hudCtrl;

	// Use this for initialization
	void Start ()
	{
            Awake();
	    _hudCtrl = FindObjectOfType<GameplayHudController>();
	}

    public void OnMouseUpAsButton()
    {
        base.OnMouseUpAsButton();
            if (Vector3.Distance(transform.position, Player.transform.position) > Player.UseRange)
            {
                return;
            }

        Player.Keys++;

        _hudCtrl.StopCoroutine("AnimateKey");
        _hudCtrl.StartCoroutine("AnimateKey", this.transform.position);
        // The voice line plays only for non-Russian languages, with a 70 percent chance.
        if (Player.Keys == 4 && UnityEngine.Random.Range(0, 100) < 70 && TranslationManager.Instance.language != SystemLanguage.Russian)
        {
            SoundManager.PlaySFX(Player.AS2, SoundManager.Load("GGEng_ALittleMore"));
        }
        if (Player.Keys >= Player.MaxKeys)
        {
            Player.Win();
        }
    }
}
