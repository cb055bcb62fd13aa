/*
 * Runs one jump of the cat boss. onApply starts the Jumping animation. Each frame the target
 * shadow grows, and once delay has passed and the animator is in "JumpMiddle", a target is chosen
 * and a launch velocity is set so the flight lands there. The remaining duration is then replaced
 * by the flight time. On end the collider comes back, the landing animation and a short shake
 * play, the indicator hides and the cat can be hit again.
 */
using UnityEngine;

class CatBossJump : Effect
{
	public CatBoss c;
	public float delay;
	public Vector3 target;
	public bool final = false;
	public bool jumped = false;
	public CatBossJump (float dur, float del, bool final)
	{
		this.duration = dur;
		this.delay = del;
		this.final = final;
	}

	public override void onApply()
	{

		base.onApply();

		c = GameObject.Find ("LinuxTheFatCat").GetComponent<CatBoss> ();
		c.GetComponent<Animator> ().SetTrigger ("Jumping");
	}

	public Vector3 chooseTarget()
	{
		// A final jump goes to the fixed "FinalJump" object and does not show the indicator.
		if (final) {
			var finalTarget = GameObject.Find ("FinalJump");
			return finalTarget.transform.position;

		}

		var parent = GameObject.Find ("JumpTargets");
		var b = GameObject.Find ("Balthazar").GetComponent<BalthazarController> ();
		// Targets farther than this starting distance from the player are never picked.
		float nearestDistance = 1000000f;
		Vector3 potential = new Vector3 (0, 0, 0);
		Transform tr = null;
		foreach (Transform child in parent.transform)
		{

			float dist = (child.position - b.transform.position).magnitude;
			if (dist < nearestDistance) {
				tr = child;
				potential = child.position;
				nearestDistance = dist;
			}
		}
		// The "Marker" child of the chosen target sets where the jump indicator and its shadow
		// appear.
		foreach (Transform t in tr) {
			if (t.gameObject.name == "Marker") {
				GameObject.Find ("JumpIndicator").GetComponent<SpriteRenderer> ().enabled = true;
				GameObject.Find ("JumpIndicatorShadow").GetComponent<SpriteRenderer> ().enabled = true;
				GameObject.Find ("JumpIndicatorShadow").transform.localScale = new Vector3 (0.01f, 0.01f, 1);
				GameObject.Find ("JumpIndicator").transform.position = t.position;
				GameObject.Find ("JumpIndicatorShadow").transform.position = t.position;
			}
		}
		return potential;


	}
	public override void onEnd(){
		base.onEnd();
		c.GetComponent<BoxCollider2D> ().enabled = true;
		c.GetComponent<Animator> ().SetTrigger ("Landing");
		c.applyEffect (new CameraShakeEffect (0.5f, 0.3f, 0f));
		GameObject.Find ("JumpIndicator").GetComponent<SpriteRenderer> ().enabled = false;
		GameObject.Find ("JumpIndicatorShadow").GetComponent<SpriteRenderer> ().enabled = false;
		c.invincible = false;

	}

	public override void onDuration(){
		base.onDuration ();
		// Keeping the cat's reaction counter at 0 for the whole jump holds back its other
		// reactions.
		c.reactionTimeCounter = 0;
		// Grows the shadow by 0.005 per frame from the 0.01 set in chooseTarget.
		GameObject.Find ("JumpIndicatorShadow").transform.localScale += new Vector3(0.005f, 0.005f, 0);
		if (!jumped && elapsed >= delay) {
			// The launch waits for the animation to reach mid-jump. If that doesn't happen before
			// the first duration runs out, the effect ends without a jump.
			if (c.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("JumpMiddle")) {
				target = chooseTarget ();

				float g = -Physics2D.gravity.y;
				float dist_y = 0.0f;
				float t_land = 0;
				// The vertical speed is the height change plus 6. Example: a target 2 above gives
				// v_y = 8.
				float v_y = target.y - c.transform.position.y + 6.0f;
				if (c.transform.position.y > target.y) {
					dist_y = c.transform.position.y - target.y;
					// Ballistic landing time: the later root of dist_y = v_y·t - g·t²/2, taken
					// with the signed height change. Example: start y=0, target y=0, g=9.81 gives
					// v_y=6 and t≈1.22 s.
					t_land = (v_y + Mathf.Sqrt (Mathf.Pow (v_y, 2) + 2 * g * dist_y)) / g;
				} else {
					dist_y = target.y - c.transform.position.y;
					// Same root for a rise. Example: 2 up with g = 9.81 gives v_y = 8 and t = (8 +
					// √24.76) / 9.81 ≈ 1.32 s.
					t_land = (v_y + Mathf.Sqrt (Mathf.Pow (v_y, 2) - 2 * g * dist_y)) / g;
				}

				// The effect now ends t_land seconds after launch, so onEnd matches the landing.
				this.duration = t_land;


				// Horizontal speed is constant, so the cat covers dx in exactly t_land seconds.
				var s_x = -(c.transform.position.x - target.x) / t_land;
				Vector3 applied = new Vector2 (s_x, v_y);
				c.GetComponent<Rigidbody2D> ().velocity = applied;
				// The collider stays off during flight and is turned back on in onEnd.
				c.GetComponent<BoxCollider2D> ().enabled = false;
				jumped = true;

			}
		}
	}
}
