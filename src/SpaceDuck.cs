/*
 * Turns the space ship's velocity by angleParam × 90 degrees on entering, keeping its speed.
 * Example: 1 turns (1, 0) into (0, 1).
 */
using UnityEngine;

public class SpaceDuck : MonoBehaviour {

	public float angleParam = 1.0f;
	public void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.name == "SpaceBalthazar")
		{
			var d = collision.gameObject.GetComponent<Rigidbody2D>();
			Vector2 v = d.velocity;

			v = Quaternion.Euler (0f, 0f, angleParam * 90f) * v;
			d.velocity = v;

		}
	}
}
