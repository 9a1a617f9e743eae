/*
 * Plays HitSound through the attached AudioSource when this object collides with a static object,
 * ignoring collisions during the first second after the level loads.
 */
using UnityEngine;

[RequireComponent (typeof (Collider))]
[RequireComponent (typeof (Rigidbody))]
[RequireComponent (typeof (AudioSource))]
public class Faller : MonoBehaviour
{
	public AudioClip HitSound;
	AudioSource AS;

	void Start()
	{
		AS = gameObject.GetComponent<AudioSource>();
	}

	void OnCollisionEnter(Collision other)
	{
		if (Time.timeSinceLevelLoad < 1f)
			return;

		if (other.gameObject.isStatic)
		{
			SoundManager.PlaySFX(AS, HitSound);
		}
	}
	void Update()
	{

	}
}
