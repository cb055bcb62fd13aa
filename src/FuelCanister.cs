/*
 * A fuel pickup for the space ship. When a ship without fuel touches it, the ship gets fuel and
 * the pickup hides. A UI canister icon flies from the pickup's screen spot toward destination, and
 * the pickup comes back after respawnTime seconds.
 */
using UnityEngine;

public class FuelCanister : MonoBehaviour
{

	public bool onRespawn = false;
	public float respawnCounter = 0;
	public float respawnTime = 3.0f;
	public Vector3 destination = new Vector3(-600, 230, 0);

	private bool moveCanister = false;
	private float fuelAmount = 5.0f;
	public void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.name == "SpaceBalthazar")
		{
			var d = collision.gameObject.GetComponent<SpaceBalthazar>(); 
			// A ship that already has fuel leaves the pickup in place.
			if (!d.fuel) {
				createUICanister ();
				disableFuelCanister ();
				d.fuel = true;
			}
			

		}
	}

	void disableFuelCanister () {
		GetComponent<SpriteRenderer> ().enabled = false;
		GetComponent<BoxCollider2D> ().enabled = false;
		onRespawn = true;

			
	}
	void createUICanister() 
	{
		var canister = GameObject.Find ("UIFuel");
		canister.GetComponent<SpriteRenderer>().enabled = true;
		// Viewport coordinates run from 0 to 1 across the screen, and the icon starts at that
		// point.
		var worldPos = Camera.main.WorldToViewportPoint(transform.position);
		canister.transform.localPosition = worldPos;

		moveCanister = true;



	}
	public void Update () {
		if (moveCanister)
		{
			var canister = GameObject.Find ("UIFuel");
			// MoveTowards lands exactly on the target once within 15 units, so this exact
			// comparison does end the flight.
			if (canister.transform.localPosition != destination) {
				canister.transform.localPosition = Vector3.MoveTowards (canister.transform.localPosition, destination, 15f);


			} else {
				moveCanister = false;
			}


		} 

		if (onRespawn) {
			// Example: with respawnTime 3 the pickup returns on the first frame after 3 seconds
			// have built up.
			if (respawnCounter < respawnTime) {
				respawnCounter += Time.deltaTime;
			} else {
				respawnFuel ();
			}

		}
	}


	void respawnFuel() {
		GetComponent<SpriteRenderer> ().enabled = true;
		GetComponent<BoxCollider2D> ().enabled = true;
		onRespawn = false;
		respawnCounter = 0;
	}
}
