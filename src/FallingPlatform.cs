/*
 * Drops a kinematic platform under gravity when the player touches it, optionally after a delay,
 * and puts it back once it has moved more than 10 units vertically from its start. Contact arrives
 * through the trigger, only when trigger is set, or through a collision with the player or the
 * Ground layer, and checkForSpeed can limit it to bodies not moving up. With a delay, Update
 * counts it down each frame and then calls StartFalling every frame until respawnPlatform resets
 * the countdown and the kinematic state.
 */
using UnityEngine;

public class FallingPlatform : MonoBehaviour {

	public Vector3 startPos;
	public float delay;
	float originalDelay;
	bool delayRunning = false;
	public bool collidesWithGround;
	public bool trigger;
	public bool onlyFallingBalthazar;
	public int fallSortOrder;

	void Start () {
		startPos = transform.position;
		// Kept so respawnPlatform can restore the full countdown after a fall.
		originalDelay = delay;
	}
	
	void Update () {
		if(checkForRespawn()) {
			respawnPlatform();
		}

		if(delayRunning == true) {
			if(delay > 0f) {
				delay -= Time.deltaTime;
			}
			else
				StartFalling();
		}
		
	}

	void StartFalling() {
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 1;

		// Platforms not meant to hit the ground move to the FallingPlatforms layer and take
		// fallSortOrder; others keep Ground.
		if(!collidesWithGround) {
			GetComponent<SpriteRenderer>().sortingOrder = fallSortOrder;
			gameObject.layer = LayerMask.NameToLayer("FallingPlatforms");
		}

	}

	void respawnPlatform() {
		transform.position = startPos;
		GetComponent<Rigidbody2D>().isKinematic = true;
		gameObject.layer = LayerMask.NameToLayer("Ground");
		// The Ground layer and sorting order 4 are the resting state that undoes what StartFalling
		// changed.
		GetComponent<SpriteRenderer>().sortingOrder = 4;
		GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		GetComponent<Rigidbody2D>().gravityScale = 0;
		transform.rotation = Quaternion.Euler(0,0,0);
		delayRunning = false;
		delay = originalDelay;

	}

	bool checkForRespawn() {
		// The distance is absolute, so moving more than 10 units above the start also counts.
		if(Mathf.Abs(transform.position.y - startPos.y) > 10f) {
			return true;
		}

		return false;
	}

	public void OnTriggerStay2D(Collider2D collision)
	{
	}

	public void OnTriggerExit2D(Collider2D collision)
	{
	}

	public void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.gameObject.tag == "Player" && trigger) {
			if(checkForSpeed(collision.gameObject)) {
				if(delay > 0f) {
					startDelayCountdown();
				}
				else
					StartFalling();
			}
		}
	}

	public void OnCollisionStay2D(Collision2D collision)
	{
	}

	public void OnCollisionExit2D(Collision2D collision)
	{
	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
		// Landing on Ground also passes; with onlyFallingBalthazar set, checkForSpeed counts a
		// Ground object without a Rigidbody2D as at rest.
		if(collision.collider.gameObject.tag == "Player" || collision.collider.gameObject.layer == LayerMask.NameToLayer("Ground")) {
			if(checkForSpeed(collision.gameObject)) {
				if(delay > 0f) {
					startDelayCountdown();
				}
				else
					StartFalling();
			}
		}
	}

	/// <summary>
	/// With onlyFallingBalthazar set, only a body moving down or at rest (or without a
	/// Rigidbody2D) starts the fall.
	/// </summary>
	bool checkForSpeed(GameObject b) {
		if(onlyFallingBalthazar) {
			if(b.GetComponent<Rigidbody2D>() == null || b.GetComponent<Rigidbody2D>().velocity.y <= 0) {
				return true;
			}
			else
				return false;
		}
		return true;
	}
	void startDelayCountdown() {
		delayRunning = true;
	}
}
