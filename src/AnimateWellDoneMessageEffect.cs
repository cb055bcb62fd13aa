/*
 * Shows a randomly chosen congratulation sprite on the "WellDoneSprite" renderer when applied. For
 * all but the last 1.5 seconds of the run it fades the sprite in and slides it forward along z.
 * After that it fades the sprite out, and on end it hides the sprite only if endDisplay is set.
 */
using UnityEngine;
using System.Collections.Generic;

class AnimateWellDoneMessageEffect : Effect
{
	float v;
	SpriteRenderer r;
	bool displayed = false;
	public float scale = 3.0f;
	public bool endDisplay = true;
	public AnimateWellDoneMessageEffect (float duration) {
		setDuration (duration);
	}
	public override void onApply()
	{
		base.onApply();
		r = GameObject.Find ("WellDoneSprite").GetComponent<SpriteRenderer> ();
		enableWellDoneMessage ();
		playWellDoneSounds ();
	}

	private void playWellDoneSounds () {
	}
	private void enableWellDoneMessage () {
		var l = new List<Sprite> ();
		l.Add (Resources.Load<Sprite> ("Sprites/UI/WellDone/excellent"));
		l.Add (Resources.Load<Sprite> ("Sprites/UI/WellDone/goodjob"));
		l.Add (Resources.Load<Sprite> ("Sprites/UI/WellDone/waytogo"));
		l.Add (Resources.Load<Sprite> ("Sprites/UI/WellDone/welldone"));

		// Random.Range with int bounds excludes the upper bound, so each of the four sprites can
		// be picked.
		var sprite = l[UnityEngine.Random.Range(0, l.Count)];

		r.sprite = sprite;
		r.enabled = true;
	}
	public override void onDuration(){
		base.onDuration ();

		if (!displayed) {
			var c = r.color;
			// Full opacity is reached 1.5 s before the end. Example: duration 3.5 gives alpha 0.5
			// at elapsed 1.
			c.a = this.elapsed / (this.startDuration - 1.5f);
			r.color = c;
			if (c.a >= 1) {
				displayed = true;
			}

			var p = r.gameObject.transform.localPosition;
			if (this.elapsed < this.startDuration - 1.5f) {
				// Example: duration 3.5 and elapsed 1 give z = (1 - 0.5^6) * -1000 ≈ -984.4, which
				// moves to 0 as alpha reaches 1.
				p.z = (1 - Mathf.Pow (this.elapsed / (this.startDuration - 1.5f), 6)) * -1000;
				r.gameObject.transform.localPosition = p;
			}
		} else {
			var c = r.color;
			// Fades by a fixed step per call, so the fade-out speed depends on frame rate.
			c.a -= 0.02f;
			r.color = c;
		}
	}
	public override void onEnd(){
		base.onEnd ();
		if (endDisplay) {
			r.enabled = false;
		}


	}
}
