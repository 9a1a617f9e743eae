/*
 * Toggles this particle system's emission by distance to the player, checked each frame in a
 * coroutine that stops once the SlenderAI begins killing.
 */
using UnityEngine;
using System.Collections;

public class ParticlesSlender : MonoBehaviour {
	private Transform PlayerTransform;
    private SlenderAI AI;
	private Transform cachedTransform;
	private ParticleSystem PS;

	// Use this for initialization
	void Start () {
        PlayerTransform = FindObjectOfType<PlayerScript>().transform;
		cachedTransform = transform;
		PS = GetComponent<ParticleSystem>();
        AI = FindObjectOfType<SlenderAI>();
        StartCoroutine(CheckDistance());
	}

    private IEnumerator CheckDistance()
    {
        while(!AI._killing)
        {
            yield return null;

            // Below 16 turns emission on and above 16 turns it off; exactly 16 leaves it
            // unchanged, and each check writes only when the state differs.
            if (AdditionalFunctionality.SqrDistanceTo(cachedTransform.position, PlayerTransform.position) < 16 && !PS.enableEmission)
                PS.enableEmission = true;
            if (AdditionalFunctionality.SqrDistanceTo(cachedTransform.position, PlayerTransform.position) > 16 && PS.enableEmission)
                PS.enableEmission = false;
        }
    }
}
