/*
 * Kills an enemy over one second. It plays the Dead animation, marks the enemy dead, turns off its
 * collider and launches it. It destroys the object at the end if it still exists.
 */
using UnityEngine;

public class EnemyDied : Effect
{
	private Enemy e;
	private float d;
	public EnemyDied (Enemy ee, float dir)
	{
		e = ee;
		d = dir;
		setDuration(1);
	}
	public override void onApply()
	{
		e.GetComponent<Animator> ().Play ("Dead");
		base.onApply();
		e.dead = true;
		// elapsed is 0 during onApply, so this is (dir × 5, 5). Example: dir 1 gives (5, 5).
		float x = d * (1 - this.elapsed / this.startDuration) * 5;
		float y = (1 - this.elapsed / this.startDuration) * 5;
		e.GetComponent<BoxCollider2D> ().enabled = false;
		e.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (x, y);
	}
	public override void onEnd(){
		base.onEnd ();
		if (e != null) {
			UnityEngine.Object.Destroy (e.gameObject);
		}
	}

	public override void onDuration(){
		base.onDuration ();
	}
}
