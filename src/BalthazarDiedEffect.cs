/*
 * Handles the player's death over one second. It shows the retry sprite, stops the player, locks
 * input, detaches the camera and knocks the body back. The sprite fades in over the second while
 * its z rises from 0.5 toward 1000.5. On end it respawns the player, resets the level and boss
 * fight, and removes a ToyBall that has been reached.
 */
using UnityEngine;

public class BalthazarDiedEffect : Effect
{
	BalthazarController b;
	SpriteRenderer r;
	GameLoop gl;
	float d;
	bool displayed = false;
	public BalthazarDiedEffect (BalthazarController bb, float dir)
	{
		b = bb;
		d = dir;
		setDuration(1);
		r = GameObject.Find ("RetrySprite").GetComponent<SpriteRenderer> ();

		 gl = GameObject.Find ("GameLoop").GetComponent<GameLoop> ();
	}
	public override void onApply()
	{
		base.onApply();
		r.enabled = true;
		b.r.velocity = new Vector2 (0, 0);
		b.frozenControls = true;
		// Tick runs onApply before adding time, so elapsed is 0 here. A dir of -1 gives a push of
		// (-5, 5).
		float x = d * (1 - this.elapsed / this.startDuration) * 5;
		float y = (1 - this.elapsed / this.startDuration) * 5;
		GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ().enabled = false;
		b.applyExternalForce (new Vector2 (x, y));
	}
	public override void onEnd(){
		base.onEnd ();
		// Respawn runs before controls are unlocked and before dead is cleared.
		b.respawnBalthazar ();
		b.frozenControls = false;
		r.enabled = false;
		gl.ls.onRespawn ();
		b.cleanBossFight ();
		b.dead = false;

		if (GameObject.Find ("ToyBall") != null && GameObject.Find ("ToyBall").GetComponent<ToyBall> ().ballReached) {
			UnityEngine.Object.Destroy (GameObject.Find ("ToyBall"));
		}

	}

	public override void onDuration(){
		base.onDuration ();
		if (!displayed) {
			var c = r.color;
			// startDuration is 1, so alpha equals elapsed seconds.
			c.a = this.elapsed / this.startDuration;
			r.color = c;
			if (c.a >= 1) {
				displayed = true;
			}
			var p = r.gameObject.transform.localPosition;
			p.z = 0.5f + this.elapsed / this.startDuration * 1000f;
			r.gameObject.transform.localPosition = p;
		} else {
			var c = r.color;
			c.a -= 0.02f;
			r.color = c;
		}



	}
}
