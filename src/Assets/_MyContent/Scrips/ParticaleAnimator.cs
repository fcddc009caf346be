/*
 * Starts and stops the particle system on the same object.
 */
using UnityEngine;

public class ParticaleAnimator : MonoBehaviour {

	public void Play () {
		GetComponent<ParticleSystem>().Play();
	}

	public void Stop () {
		GetComponent<ParticleSystem>().Stop();
	}
}
