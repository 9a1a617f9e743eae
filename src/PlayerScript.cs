/*
 * Keeps the player's Hp, keys and the collectible found this run, and ends the run. ConsumeHp
 * drains Hp over game time while play is not paused and reports a loss once Hp reaches 0;
 * GGPhrases plays voice lines now and then. Win and Lose both go through EndPlay, which pauses the
 * level and stops movement, and then switch the menu to the matching screen.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The player: health, keys, the collectible found this run, steps and voice; ends the run with a
/// win or a loss.
/// </summary>
public class PlayerScript : MonoBehaviour
{
    public int Hp = 100;
    public int Keys;
    public int MaxKeys = 5;
    public float UseRange;
    public AudioClip[] LeftStep;
    public AudioClip[] RightStep;
    // Seconds of game time per 1 Hp lost while playing.
    public float HpConsumeInterval = 3f;

    [HideInInspector]
    public Transform CachedTransform;
    [HideInInspector]
    public AudioSource AS;
    [HideInInspector]
    public AudioSource AS2;
    [HideInInspector]
    public bool Breathing;
    [HideInInspector]
    public bool Talking;
    [HideInInspector]
    public CollectItemScript GetCollectItem;

    private LvlMainScript MS;
    private SlenderAI AI;
    private bool _lost;

    /// <summary>
    /// Expects at least two AudioSources on this object; the second one carries the voice lines.
    /// </summary>
    private void Awake()
    {
        CachedTransform = transform;
        AudioSource[] sources = GetComponents<AudioSource>();
        AS = sources[0];
        AS2 = sources[1];
    }

    private void Start()
    {
        MS = FindObjectOfType<LvlMainScript>();
        AI = FindObjectOfType<SlenderAI>();
    }

    public IEnumerator ConsumeHp()
    {
        while (Hp > 0)
        {
            // Waits first, so the drain may be started before this object's Start.
            yield return new WaitForSeconds(HpConsumeInterval);
            // While the enemy is killing, the drain ends without a loss of its own, because that
            // kill has already called Lose.
            if (AI.bKilling)
                yield break;
            if (!MS.Paused && Hp > 0)
                Hp--;
        }
        Lose(CauseOfDeath.Insane);
    }

    public IEnumerator GGPhrases()
    {
        while (Hp > 0 && !_lost)
        {
            yield return new WaitForSeconds(Random.Range(20f, 40f));
            // Skipped while paused or breathing, so the loop goes back to waiting 20 to 40
            // seconds.
            if (MS.Paused || Breathing)
                continue;

            Talking = true;
            SoundManager.PlaySFX(AS2, SoundManager.LoadFromGroup(TranslationManager.Instance.language == SystemLanguage.Russian ? "GGRus" : "GGEng"), false, 0f, SoundManager.GetVolumeSFX());
            while (AS2.isPlaying)
                yield return null;
            Talking = false;
        }
    }

    public void Win()
    {
        EndPlay();
        // When WinComicsGo is set, the win comics are shown first; otherwise the item screen opens
        // at once.
        if (MainMenuControl.Instance.WinComicsGo != null)
            MainMenuControl.Instance.State = MainMenuState.WinComics;
        else
            WinItemScreen();
    }

    public void WinItemScreen()
    {
        WinScreenController.Instance.SetItem(GetCollectItem);
        SaveManager.AddItem(GetCollectItem);
        MainMenuControl.Instance.State = MainMenuState.WinScreen;
    }

    public void Lose(CauseOfDeath cause)
    {
        // Both the drain and the enemy can call Lose, so only the first call takes effect.
        if (_lost)
            return;
        _lost = true;

        EndPlay();
        LoseScreenController.Instance.SetParams(GetCollectItem, cause, GetCollectItem != null);
        MainMenuControl.Instance.State = MainMenuState.LoseScreen;
    }

    private void EndPlay()
    {
        MS.Paused = true;
        GetComponent<PlayerMovementController>().enabled = false;
    }
}
