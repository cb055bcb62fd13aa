/*
 * Runs the cat's scare roar. After delay seconds, each frame turns on the cat's wave emission and
 * drains the player's smarts by 0.22. Once smarts reach 0.01 or less, each frame pushes the player
 * away from the cat and sets smarts to 0. On end the waves are cleared and the scare animation
 * stops.
 */
using UnityEngine;

class CatBossScareEffect : Effect
{
	public float severity;
	BalthazarController b;
	public float delay;
	CatBoss c;
	public CatBossScareEffect (float dur, float sev, float del)
	{
		this.duration = dur;
		this.severity = sev;
		this.delay = del;
	}
	public override void onApply ()
	{
		b = GameObject.Find ("Balthazar").GetComponent<BalthazarController> ();
		c = GameObject.Find ("LinuxTheFatCat").GetComponent<CatBoss> ();
		base.onApply ();
		c.GetComponent<AudioSource> ().Play ();

	}
	public override void onDuration ()
	{
		base.onDuration ();
		GameObject.Find ("LinuxTheFatCat").GetComponent<CatBoss> ().reactionTimeCounter = 0;
		if (this.elapsed > delay) {

			c.emitting = true;
			// Example: smarts 1.0 goes 0.78, 0.56, 0.34, 0.12, -0.10, so the push starts on the
			// sixth frame after delay.
			if (b.smarts <= 0.01f) {
				scareBalthazar ();
				b.smarts = 0f;
			} else {
				b.smarts -= 0.22f;
			}
		}

	}

	void scareBalthazar() {
		Vector3 appliedForce = (b.transform.position - GameObject.Find ("LinuxTheFatCat").transform.position).normalized;
		// Only the sign of the horizontal offset counts, and Mathf.Sign(0) is 1, so a player
		// straight above the cat is pushed right.
		b.applyExternalForce (new Vector2 (Mathf.Sign (appliedForce.x) * severity, 0));
	}

	public override void onEnd() {
		CatBoss c = GameObject.Find ("LinuxTheFatCat").GetComponent<CatBoss> ();
		if (c != null) {
			c.GetComponent<Animator> ().SetTrigger ("EndScare");
		}
		base.onEnd ();
		c.emitting = false;
		foreach (GameObject cc in c.waves) {
			// Each wave object is scaled down to zero width and height.
			cc.transform.localScale = new Vector3 (0, 0, 1);
		}
	}
}
