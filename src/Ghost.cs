using UnityEngine;
using System.Collections;
using System.Linq;

public class Ghost : MonoBehaviour 
{
	// Main
	Transform PlayerTransform;
	PlayerScript Player;
	SlenderAI AI;
	Transform _cachedTransform;

	// Textures and particles
	ParticleSystem[] PS;
	public Material[] Heads;
	float StartAlpha;

	// Checking if we see Ghost
	Camera MainCamera;

	// Audio
	AudioSource AS;
	bool FirstTimeSeen;

	// Distance
	public float MaxDistance = 10f;
	public float MinDistance = 3f;

	void Start ()
	{
		Player = FindObjectOfType (typeof(PlayerScript)) as PlayerScript;
		AS = GetComponent<AudioSource> ();

		AI = FindObjectOfType (typeof(SlenderAI)) as SlenderAI;

		PS = GetComponentsInChildren<ParticleSystem> ();

		_cachedTransform = transform;
		PlayerTransform = (FindObjectOfType(typeof(PlayerScript)) as PlayerScript).CachedTransform;

		StartAlpha = GetComponent<ParticleSystem> ().startColor.a;

		MainCamera = AI.PlayerCamera;

		// The upper bound is exclusive, so the result is 1, 2 or 3, each one third.
		switch (Random.Range (1, 4))		// Spawn random Ghost (includes 3!)
		{
		case 1:
			gameObject.SetActive(false);	// It makes invisible object
			break;
		case 2:			// It need only for Nightmare level, set heads for it and continue work
			int rnd = Random.Range (0, Heads.Count());
			GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sharedMaterial = Heads [rnd];
			StartCoroutine(Check());
			break;
		case 3:			// It's main
			StartCoroutine(Check());
			break;
		}
	}

	bool IsInPlayerCamera()	// Method for detect if ghost in player camera or not
	{
		Vector3 Pos = _cachedTransform.position;		// Vector of postion of ghost
		Plane[] frustum = GeometryUtility.CalculateFrustumPlanes (MainCamera);	// Frustum planes of the camera, detect if object in camera or not
		for (int i = 0; i < frustum.Length; i++)		// Check ghost position against every frustum plane
		{
			// GetSide is false on the plane's back side, meaning the point is outside this frustum
			// face.
			if (!frustum[i].GetSide(Pos))		// Catch not - (less than 0), it means, ghost behind limit
				return false;	// Fail
		}

		Vector3 pPos = PlayerTransform.position;		// Player position
		Vector3 Dir = (pPos - Pos).normalized;		// Direction
		Ray _ray = new Ray(Pos, Dir);		// Raycast

		RaycastHit Hit;
		// Casts from the ghost toward the player; a hit counts only if the first collider in the
		// mask is tagged Player.
		Physics.Raycast(_ray, out Hit, MainCamera.farClipPlane, AI.pLayerMask);		// It's RC for it

		if (Hit.collider == null)		// It has to be player, so it is fails
			return false;
		else
		{
			return Hit.collider.tag == "Player";	// Result

		}
	}

	IEnumerator Check()
	{
		while (!AI.bKilling && Player.Hp > 0)
		{
			// Compares against the squared MaxDistance: work only within the fade range.
			if (AdditionalFunctionality.SqrDistanceTo(PlayerTransform.position, _cachedTransform.position) < MaxDistance * MaxDistance)		// If distance too small, method will create raycast
			{
				RaycastHit hit = new RaycastHit();		// Raycast result
				Vector3 Dir = PlayerTransform.position - _cachedTransform.position;		// Direction
				float GhostPlayerDist = (PlayerTransform.position - _cachedTransform.position).sqrMagnitude;		// Squared distance
				// The ray length is the real distance, so it hits the player or something in
				// between.
				bool GhostPlayerRCast = Physics.Raycast (_cachedTransform.position, Dir, out hit, Mathf.Sqrt(GhostPlayerDist), AI.pLayerMask);	// Raycast
				Debug.DrawLine (_cachedTransform.position, Player.CachedTransform.position);		// It is debug for devs to see if raycast exists for scene

				float sqrMin = MinDistance * MinDistance;										// Squared min and max distances
				float sqrMax = MaxDistance * MaxDistance;

				if (GhostPlayerRCast && GhostPlayerDist < sqrMax)		// Controlling if player is NOT behind walls and other stuff, which can block ray
				{
					GhostPlayerRCast = hit.collider.tag == "Player";		// The only way to go
				}

				// Runs once per ghost and only while it is on screen and the player is running.
				if (!FirstTimeSeen && IsInPlayerCamera() && Player.GetComponent<PlayerMovementController>().bRun)		// The only time, when ghost can make some sounds, so he playing sounds
				{
					FirstTimeSeen = true;

					Player.AS2.loop = false;		// Stop looping of player sounds

					if (Random.Range(0, 100 ) < 25)			// Sometimes should be no, so 25%
						SoundManager.PlaySFX(AS, SoundManager.LoadFromGroup("breath screamer")); // And we make breathing!

					if (Random.Range(0, 100 ) < 50)			// 50% chance of player's reaction
					{
						// Each reaction clip is chosen by language, Russian or English.
						SoundManager.PlaySFX(Player.AS2, (TranslationManager.Instance.language != SystemLanguage.Russian ? SoundManager.Load ("GGEng_Crap") : SoundManager.Load ("GGRus_GotDamn")), false, 0f, SoundManager.GetVolumeSFX ()); // SAY IT
						if (Random.Range (0, 100) < 50)			// Who's there?
							SoundManager.PlaySFX (Player.AS2, (TranslationManager.Instance.language != SystemLanguage.Russian ? SoundManager.Load ("GGEng_WhoSThere") : SoundManager.Load ("GGRus_WhoSThere")), false, 0f, SoundManager.GetVolumeSFX ());
						// The "who are you" line exists only in English, so Russian skips it.
						if (Random.Range (0, 100) < 50 && TranslationManager.Instance.language != SystemLanguage.Russian)
							// Who are you?
							SoundManager.PlaySFX (Player.AS2, SoundManager.Load ("GGEng_WhoAreYou"), false, 0f, SoundManager.GetVolumeSFX ());
					}

					Player.AS2.loop = false;
				}

				// The sqrMax > sqrMin check keeps the fade division from dividing by zero or going
				// negative.
				if (GhostPlayerRCast && sqrMax > sqrMin && GhostPlayerDist < sqrMax)		// Calculate color (so, it is "alpha" for particles) and fadeOut particles, then disable
				{
					// Alpha goes from StartAlpha at MaxDistance to 0 at MinDistance; e.g. with 3
					// and 10 at squared distance 54.5, t = (54.5-9)/(100-9) = 0.5, half alpha.
					// Below MinDistance t is negative and Lerp clamps it to 0.
					Color newColor = new Color(1f, 1f, 1f, Mathf.Lerp(0, StartAlpha, (GhostPlayerDist - sqrMin) / (sqrMax - sqrMin)));
					foreach(ParticleSystem P in PS)
					{
						// Only lowers alpha, so the ghost never brightens again when the player
						// steps back.
						if (newColor.a < P.startColor.a)
							P.startColor = newColor;
					}
					if (newColor.a < 0.008f)		// Try to smooth fade it out
					{
						foreach(ParticleSystem P in PS)
						{
							P.Stop ();
						}
						if (AS.clip)
							yield return new WaitForSeconds (AS.clip.length);
						StartCoroutine (OffSound (AS, 0.005f));
					}
				}
			}
			yield return null;
		}
	}

	IEnumerator OffSound(AudioSource AS, float speed)
	{
		// Lowers volume by speed each frame; at 0.002 or below it stops the sound and deactivates
		// the ghost, which ends its coroutines.
		while (AS.volume >= 0)
		{
			AS.volume -= speed;
			if (AS.volume <= 0.002f)
			{
				AS.volume = 0;
				SoundManager.StopSFXObject (AS);
				AS.Stop ();
				gameObject.SetActive (false);
				yield break;
			}
			yield return null;
		}
	}

	void OnDrawGizmosSelected ()	// To see distances
	{
		Color Mincolor = Color.red;
		Mincolor.a = 0.2f;
		Gizmos.color = Mincolor;
		// MaxDistance in red, MinDistance in blue, despite the local names.
		Gizmos.DrawSphere (transform.position, MaxDistance);

		Color MaxColor = Color.blue;
		MaxColor.a = 0.2f;
		Gizmos.color = MaxColor;
		Gizmos.DrawSphere (transform.position, MinDistance);
	}
}
