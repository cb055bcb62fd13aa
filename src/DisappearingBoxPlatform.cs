/*
 * Shakes a platform and fades it out once Balthazar stays in its trigger while not rising, turns
 * its box collider off halfway through the fade, then fades it back in after a delay. Update runs
 * two stages in turn: while disappear is set it fades and shakes, and while respawn is set it
 * counts down and restores. startDisappearing is public so other code can start the cycle, and
 * usedByBridge stops the trigger from starting it.
 */
using UnityEngine;


public class DisappearingBoxPlatform : MonoBehaviour {


	public bool disappear = false;
	public bool respawn = false;
	float respawnTimer = 0f;
	public float respawnTime = 2f;
	public bool shaking = false;
	public Vector3 originalPos;
	public bool usedByBridge = false;
	public Vector3 shakeVec;
	public float disappearSpeed = 0.1f;

	public void OnTriggerStay2D(Collider2D collision) {
		if(!usedByBridge) {
			if(collision.gameObject.name == "Balthazar") {
				startDisappearing(collision.gameObject);
			}
		}
	}

	public void startDisappearing(GameObject g) {
		if(disappear == false && respawn == false) {
			// A rising body does not start the fade; one at rest or falling does.
			if(g.GetComponent<Rigidbody2D>().velocity.y <= 0) {
				disappear = true;
				shaking = true;

				shakeVec = new Vector3(0, 0, 0);
			}
		}
	}

	void Start () {
		originalPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(disappear == true) {
			if(shaking == true) {
				ShakePlatform();	
			}
			// At the default 0.1 per frame, alpha from 1 falls under 0.5 in about five frames and
			// under 0.01 in about ten.
			GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, -disappearSpeed);

			if(GetComponent<SpriteRenderer>().color.a < 0.5) {
				GetComponent<BoxCollider2D>().enabled = false;
				shaking = false;
			}

			if(GetComponent<SpriteRenderer>().color.a < 0.01) {
				disappear = false;
				respawn = true;
				// Subtracts the summed random shake offsets so the platform comes back where it
				// stood.
				transform.position -= shakeVec;
				shakeVec = Vector3.zero;
				respawnTimer = 0f;
			}
		}

		if(respawn) {
			// The timer runs only until the delay passes; after that each frame adds
			// disappearSpeed to alpha, and the collider is on again at once, before alpha is back.
			if(respawnTimer > respawnTime) {
				GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, disappearSpeed);
				GetComponent<BoxCollider2D>().enabled = true;

				if(GetComponent<SpriteRenderer>().color.a > 0.95) {
					respawn = false;
				}
			}
			else
				respawnTimer += Time.deltaTime;
		}
	}

	void ShakePlatform() {

		Vector3 tempVec = new Vector3(Random.Range(-0.02f, 0.02f), Random.Range(-0.01f, 0.01f) , 0);
		transform.position += tempVec;

		shakeVec += tempVec;
		
	}
}
