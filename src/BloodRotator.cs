using UnityEngine;

public class BloodRotator : MonoBehaviour {
	ParticleSystem PS;
	int OldCount = 0;

	// Use this for initialization
	void Start () {

		PS = GetComponent<ParticleSystem>();
	
	}
	
	// Update is called once per frame
	void Update () {
		// Holds at most 256 particles; with more, only the first 256 are read and written back.
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[256];
		int count = PS.GetParticles (particles);
		for (int i = 0; i < count; i++)
			particles[i].axisOfRotation = Vector3.forward;
		PS.SetParticles (particles, count);
	}
}
