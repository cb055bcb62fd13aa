/*
 * Trigger under a Stick: while Balthazar is inside, F calls grabStick with the parent's Stick
 * component.
 */
using UnityEngine;

public class StickPickupArea : MonoBehaviour {
	public BalthazarController b;
	public bool stickGrabable;

	public void OnTriggerExit2D(Collider2D collision){
		if (collision.gameObject.name == "Balthazar") {
			stickGrabable = false;
		}
	}

	public void OnTriggerEnter2D(Collider2D collision){
		if (collision.gameObject.name == "Balthazar") {
			stickGrabable = true;
		}
	}

	void Start(){
		b = GameObject.Find ("Balthazar").GetComponent<BalthazarController> (); 
	}
	void Update () {
		if (stickGrabable) {
			if (Input.GetKeyDown (KeyCode.F)) {
				//pickup stick:
				b.grabStick(transform.parent.GetComponent<Stick>());

				// Clearing the flag means a second grab needs Balthazar to leave and re-enter.
				stickGrabable = false;
			}
		}
	}
}
