/*
 * Each frame while a flag is set, steps the attached AudioSource volume by 0.01 toward silence or
 * full volume, and clears the flag once the volume is within 0.01 of that end.
 */
using UnityEngine;

public class AudioFadeScript : MonoBehaviour {

	public bool fadeOut;
	public bool fadeIn;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(fadeIn) {
			fadeMusicIn();
		}
		
		// If both flags are set, the two 0.01 steps cancel within the same frame.
		if(fadeOut) {
			fadeMusicOut();
		}
	}

	void fadeMusicOut() {
		AudioSource a = GetComponent<AudioSource>();
		a.volume -= 0.01f;

		if(a.volume <= 0.01f) {
			fadeOut = false;
		}
	}

	void fadeMusicIn() {
		AudioSource a = GetComponent<AudioSource>();
		a.volume += 0.01f;

		if(a.volume >= 0.99f) {
			fadeIn = false;
		}
	}
}
