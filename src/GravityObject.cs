/*
 * Pulls the space ship toward this object on every physics step while the ship is inside the
 * trigger.
 */
using UnityEngine;

public class GravityObject : MonoBehaviour {

	public bool attracts = false;
	public float attractionMagnitude = 0.01f;
	public void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.gameObject.name == "SpaceBalthazar")
		{
			attracts = false;
		}
	}
	public void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.name == "SpaceBalthazar")
		{
			attracts = true;
		}
	}

	public void FixedUpdate () {
		if (attracts) {
			attractBalthazar ();
		}
	}
	private void attractBalthazar()
	{
		var balth = GameObject.Find ("SpaceBalthazar");
		var delta = (transform.position - balth.transform.position);
		// The pull grows with distance. Example: a ship 10 units away with magnitude 0.01 gains
		// 0.1 speed per step.
		balth.GetComponent<Rigidbody2D> ().velocity += new Vector2(delta.x, delta.y) * attractionMagnitude;
	}

}
