/*
 * Raises the alpha of the mob's sprite every frame until the effect ends.
 */
using UnityEngine;

public class AppearEffect : Effect
{
	public AppearEffect (float d)
	{
		duration = d;
	}
	public override void onDuration() {
		Color c = m.GetComponent<SpriteRenderer> ().color;
		float applied = 0.0f;
		if (duration > 0) {
			applied = Time.deltaTime / duration;
		} else {
			// A duration of zero or less falls back to a fixed step per frame.
			applied = 0.1f;
		}
		c.a += applied;
		m.GetComponent<SpriteRenderer> ().color = c;
	}
}
