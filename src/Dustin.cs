using UnityEngine;

/// <summary>
/// The owner's ghost: floats to the destinations the cutscenes send him to.
/// </summary>
public class Dustin : Mob {

	public float speed = 3f;
	public Vector3 destination;
	public bool travelling;

	public void travelTo(Vector3 d) {
		destination = d;
		travelling = true;
	}

	// Update is called once per frame
	void Update () {
		if(travelling) {
			// Faces the way he floats; the sprite looks right unflipped.
			GetComponent<SpriteRenderer>().flipX = destination.x < transform.position.x;
			transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
			if(transform.position == destination) {
				travelling = false;
			}
		}
	}
}
