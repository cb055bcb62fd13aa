/*
 * Waits delay seconds, then starts the camera shake once. It stops the shake on end.
 */
using UnityEngine;

class CameraShakeEffect : Effect
{
	public float severity;
	FollowPlayerCamera c;
	public bool shaken = false;
	public float delay;
	public CameraShakeEffect(float duration,float severity, float delay)
	{
		// The total lifetime covers the wait plus the shake itself.
		this.duration = duration + delay;
		this.severity = severity;
		this.delay = delay;
	}
	public override void onApply(){
		base.onApply();
	
	}
	public override void onEnd(){
		base.onEnd();
		// c is set only when the shake has started.
		if (c != null) {
			c.stopShaking ();
		}
	}
	public override void onDuration(){
		base.onDuration ();

		if (this.elapsed > delay && !shaken) {
			c = GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ();
			c.shakeIt (severity);
			shaken = true;
		}
	}
}
