/*
 * Stops the space ship entirely by zeroing its velocity when it enters this trigger.
 */
using UnityEngine;

public class GiantHotDog : MonoBehaviour {

	public void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.name == "SpaceBalthazar")
		{
			var d = collision.gameObject.GetComponent<Rigidbody2D>();
			d.velocity = Vector2.zero;
		}
	}
}
