/*
 * Marks the player psycho-poisoned and turns on the camera's Fisheye and MotionBlur for the
 * duration. The fisheye strength wobbles over time, and both filters are turned off on end. A
 * filter missing from the camera is skipped.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class PsychoPoisonEffect : Effect
{
	BalthazarController b;
	public float poisonDuration;
	private Fisheye f;
	private MotionBlur mb;
	public PsychoPoisonEffect (float poisonDuration, BalthazarController b)
	{
		this.duration = poisonDuration;
		this.b = b;
		this.f =  GameObject.Find ("MainCamera").GetComponent<Fisheye> ();
		this.mb = GameObject.Find ("MainCamera").GetComponent<MotionBlur> ();
		
	}
	public override void onApply() {
		base.onApply ();
		b.psychoPoisoned = true;
		this.initializeScreenSkew ();
	}
	public override void onDuration() {
		base.onDuration ();
		if (f != null) {
			// X and Y use sin and cos, so they swing out of step between 0 and 0.1.
			f.strengthX = Mathf.Abs (Mathf.Sin (Time.time) * 0.1f);
			f.strengthY = Mathf.Abs (Mathf.Cos (Time.time) * 0.1f);
		}
	}

	public override void onEnd() {
		base.onEnd ();
		b.psychoPoisoned = false;
		this.disableScreenSkew ();
	}

	void disableScreenSkew ()
	{
		if (f != null) {
			f.enabled = false;
		}
		if (mb != null) {
			mb.enabled = false;
		}
	}
	void initializeScreenSkew ()
	{
		if (f != null) {
			f.enabled = true;
		}
		if (mb != null) {
			mb.enabled = true;
		}
	}

}
