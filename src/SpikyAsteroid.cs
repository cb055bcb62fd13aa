using UnityEngine;

public class SpikyAsteroid : MonoBehaviour {

	public void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.name == "SpaceBalthazar")
		{
			// A physical collision, not a trigger, kills the ship, once until it respawns.
			if (!collision.gameObject.GetComponent<SpaceBalthazar>().dead)
				collision.gameObject.GetComponent<SpaceBalthazar>().die();
		}
	}
}
