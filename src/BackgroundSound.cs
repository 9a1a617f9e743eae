using UnityEngine;
using System.Collections;


/// <summary>
/// Plays its clip in cycles: wait a pause, then play while the player is inside maxDistance, stop
/// when the player leaves, until the enemy kills or player Hp reaches 0.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class BackgroundSound : MonoBehaviour
{
	public bool DebugLog;							// Write in console messages
	public bool SoundFromGroup;						// If true, than method will try to load audioclip from Background audiogroup in SoundManager
	private AudioSource AS = null;					// Saved Audiosource
	private Transform PlayerTr;						// Saved Player Transform
	private Transform cachedTransform;				// Saved transform component
	private PlayerScript _player = null;			// Saved player component
	private SlenderAI AI = null;					// Enemy's artificial intelligence
	public float Pause = 10f;						// Pause between sound playings
	public bool RandomPause = true;					// If true, than method will generate random pause, which will be setted instead of previos
	[Range(0f, 120f)] public float MinPause = 20f;	// Minimum value of created pause
	[Range(0f, 120f)] public float MaxPause = 60f;	// Maximum value of created pause
	public bool StartDelay = true;					// If true, than method will generate random delay on start playing (between 0 and 10)
	public float CustomStartDelay;					// MIn time of delay, must be not less than zero
	private LvlMainScript MS = null;				// Level scripts, control player actions

	private IEnumerator Start ()	// Prepare Corountine for sound playing
	{
		MS = FindObjectOfType (typeof(LvlMainScript)) as LvlMainScript;		// Saving level scripts
		_player = FindObjectOfType(typeof(PlayerScript)) as PlayerScript;	// and player associated with them
		PlayerTr = _player.transform;										// Saving player transform

		// A CustomStartDelay below 0.01 counts as unset, so only then is a random 0-10 second
		// delay rolled.
		if (StartDelay && CustomStartDelay < 0.01f)			// If random delay is true, than we create delay
			CustomStartDelay = Random.Range (0f, 10f);		// between 0 and 10 seconds

		AS = GetComponent<AudioSource> ();					// Saving audiosource component
		AI = FindObjectOfType (typeof(SlenderAI)) as SlenderAI;	// Saving AI

		if (SoundFromGroup)		// If SoundFromGroup is true, we are going to read sound from Background audiogroup
		{
			AS.clip = SoundManager.LoadFromGroup ("Background");
		}

		// With StartDelay true this waits even when CustomStartDelay is negative; WaitForSeconds
		// then ends after a frame.
		if (CustomStartDelay > 0 || StartDelay)		// Only if there is a delay
			yield return new WaitForSeconds (CustomStartDelay);

		// Cached after the delay; PlaySound is only started below, so it never sees it unset.
		cachedTransform = transform;	// Save transform component
		StartCoroutine (PlaySound ());
	}

	private IEnumerator PlaySound ()	// Method, which will controlling sound actions
	{
		// Checked only once per full cycle, so a clip already playing finishes its cycle after a
		// kill.
		while (!AI.bKilling && _player.Hp > 0)		// If player hasn't been killed yet...
		{
			if (AS.clip == null)	// If audioclip on audiosource is null, we stop work
			{
				Debug.LogError ("Clip is null!", gameObject);
				yield break;
			}

			if (RandomPause)	// If random pause is true, generate pause between MinPause and MaxPause
			{
				// Overwrites the public Pause each cycle, so the inspector value is lost once
				// RandomPause is on.
				Pause = Random.Range (MinPause, MaxPause);
			}

			float StartTime = Time.time;	// Start pause cycle
			while (Time.time - StartTime < Pause)
			{
				yield return null;
			}

	// Squared distances avoid a square root; 0.1 is added to maxDistance before squaring, e.g.
	// maxDistance 20 gives 20.1 * 20.1 = 404.01.
	if (!AS.isPlaying && (AdditionalFunctionality.SqrDistanceTo (PlayerTr.position, cachedTransform.position) < (AS.maxDistance + 0.1f) * (AS.maxDistance + 0.1f) && !MS.Paused))	// If audiosource is not playing, player within source audio max distance and game is not paused, method plays sound
			{
				if (DebugLog)	// It is for debug only
					UnityEngine.Debug.Log ("Start!", gameObject);
				// Loops only when the pause is zero and not random, i.e. a constant background
				// loop.
				SoundManager.PlaySFX (AS, AS.clip, Pause < 0.01f && !RandomPause, 0f, SoundManager.GetVolumeSFX ());
			}

			StartTime = Time.time;		// Start another cycle, it will detect, if player comes within or goes out max distance of audiosource or clip will be ended
			// Runs for one clip length measured in Time.time, so the listening window keeps going
			// while the sound is stopped out of range.
			while (Time.time - StartTime < AS.clip.length)
			{
				if (AdditionalFunctionality.SqrDistanceTo (PlayerTr.position, cachedTransform.position) < (AS.maxDistance + 0.1f) * (AS.maxDistance + 0.1f) && !MS.Paused)
				{
					if (DebugLog)
						UnityEngine.Debug.Log ("Unpaused", gameObject);
					if (!AS.isPlaying)
					{
						SoundManager.PlaySFX (AS, AS.clip, Pause < 0.01f && !RandomPause, 0f, SoundManager.GetVolumeSFX ());
					}
				}
				else 
				{
					if (AS.isPlaying)
					{
						SoundManager.StopSFXObject (AS);
						if (DebugLog)
							UnityEngine.Debug.Log ("Paused", gameObject);
					}
				}
				yield return null;
			}
		}
		// Reached only after a kill or player death; the null-clip exit above skips it.
		AS.Stop ();
	}
}
