/*
 * Tracks whether Balthazar is inside a checkpoint trigger. On entry and exit it records the
 * checkpoint object on him and starts or stops that checkpoint's indicator animation.
 */
using UnityEngine;

public class PeeCollider : MonoBehaviour {
	BalthazarController b;

	// Use this for initialization
	void Start () {
		b = GameObject.Find ("Balthazar").GetComponent<BalthazarController>();
	}
	
	public void OnTriggerEnter2D(Collider2D other)
	{
		// Entry only counts checkpoints whose checkPoint flag is false, while exit clears
		// atCheckpoint for any object with the Checkpoint tag.
		if (other.gameObject.tag == "Checkpoint" && other.GetComponent<Checkpoint>().checkPoint == false)
		{
			b.atCheckpoint = true;
			b.checkpoint = other.gameObject;
			other.GetComponent<Checkpoint>().startAnimatingPeePossibility();
		}
	}
	public void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.tag == "Checkpoint")
		{
			other.GetComponent<Checkpoint>().stopAnimatingPeePossibility();
			b.atCheckpoint = false;
			b.checkpoint = other.gameObject;
		}
	}
}
