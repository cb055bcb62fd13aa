/*
 * Sinks the platform 0.05 units when Balthazar or an object on the Enemies layer enters its
 * trigger, and puts it back at the position saved in Start when such an object leaves; the shifted
 * flag keeps the dip from stacking.
 */
using UnityEngine;

public class BendingPlatform : MonoBehaviour {

	public bool shifted = false;
	public Vector3 originalPos;

	public void OnTriggerExit2D(Collider2D collision) {
		if((collision.gameObject.name == "Balthazar" || collision.gameObject.layer == LayerMask.NameToLayer("Enemies")) && shifted == true) {
			transform.position = originalPos;
			shifted = false;
		}
	}

	public void OnTriggerEnter2D(Collider2D collision) {
		if((collision.gameObject.name == "Balthazar" || collision.gameObject.layer == LayerMask.NameToLayer("Enemies")) && shifted == false) {
				
			// Only an object whose pivot is above the platform's pivot presses it down; one
			// entering from below leaves it in place.
			if(collision.gameObject.transform.position.y > this.transform.position.y) {
				transform.position += new Vector3(0, -0.05f, 0);
				shifted = true;
			}
		}
	}

	// Use this for initialization
	void Start () {
		originalPos = transform.position;
	}
}
