/*
 * Moves a platform back and forth in FixedUpdate, by moveSpeedY vertically and by moveSpeed
 * horizontally per step, between bounds set around its start position. Everything in
 * objectsOnPlatform moves by the same offset, so riders travel with it. Riders are added while
 * they stay in collision: the player only when grounded, and objects on the Enemies layer always.
 * The player is dropped on collision exit, while enemies are dropped only when their box collider
 * is disabled or through removeObjectFromPlatform. A zero speed turns that axis off.
 */
using UnityEngine;
using System.Collections.Generic;


public class MovingPlatform : MonoBehaviour {


	public List<GameObject> objectsOnPlatform;

	public float moveSpeed = 0.01f;
	public float rightRangeX = 0.1f;
	public float leftRangeX = 0.1f;
	public float upRangeY;
	public float downRangeY;
	public bool movingUp;
	public bool movingLeft;
	public bool constantMovement = true;
	public Vector3 startPos;
	Vector3 lastPos;
	public float moveSpeedY;
	public bool flip;
	bool movePlayer;

	// Use this for initialization
	void Start () {
		// Set fresh here, so any riders set in the inspector are dropped.
		objectsOnPlatform = new List<GameObject>();
		startPos = transform.position;
		lastPos = transform.position;
	}

	void FixedUpdate() {
		lastPos = transform.position;
		if(moveSpeedY > 0) {
			handleVerticalMovement();
		}

		if(moveSpeed > 0) {
			handleHorizontalMovement();
		}
	}


	void handleHorizontalMovement() {
		if(movingLeft) {
			if(constantMovement) {
				if(flip) {
					GetComponent<SpriteRenderer>().flipX = false;
				}
				moveLeft();
			}
		}
		else 
		{
			if(constantMovement) {
				if(flip) {
					GetComponent<SpriteRenderer>().flipX = true;
				}
				moveRight();
			}
		}
	}

	void handleVerticalMovement() {
		if(movingUp) {
			if(constantMovement) {
				moveUp();
			}
		}
		else {
			if(constantMovement)
				moveDown();
		}
	}


	void moveDown() {
		transform.position += new Vector3(0, -moveSpeedY, 0);	// move platform
		moveObjects(new Vector3(0, -moveSpeedY, 0));			// move game object on platform
		// Turns within 0.1 of startPos.y - downRangeY; with a start of 0, downRangeY 2 and
		// moveSpeedY 0.05, the turn comes at about y -1.9.
		if(transform.position.y - (startPos.y - downRangeY) < 0.1f) {
			movingUp = true;
		}
	}

	void moveUp() {
		transform.position += new Vector3(0, moveSpeedY, 0);	// move platform
		moveObjects(new Vector3(0, moveSpeedY, 0)); 			// move game object on platform
		if(startPos.y + upRangeY - transform.position.y < 0.1f) {
			movingUp = false;
		}
	}

	void moveLeft() {
		transform.position += new Vector3(-moveSpeed, 0, 0);	// move platform
		moveObjects(new Vector3(-moveSpeed, 0, 0));				// move game object on platform
		// Mirrors the vertical case and turns right within 0.1 of startPos.x - leftRangeX.
		if(transform.position.x - startPos.x + leftRangeX < 0.1f) {
			movingLeft = false;
		}
	}


	void moveRight() {
		transform.position += new Vector3(moveSpeed, 0, 0);  	// move platform
		moveObjects(new Vector3(moveSpeed, 0, 0));				// move game object on platform
		if(startPos.x + rightRangeX - transform.position.x < 0.1f) {
			movingLeft = true;
		}
	}

	void moveObjects(Vector3 offset) {
		List<GameObject> removals = new List<GameObject>();

		foreach(GameObject g in objectsOnPlatform) {
			if(g != null) {
				// Riders with a disabled BoxCollider2D are not carried, and they are removed after
				// the loop because a list cannot change while it is being enumerated; null entries
				// are skipped but stay in the list.
				if(g.GetComponent<BoxCollider2D>().enabled == true) {
					g.transform.position += offset;
				}
				else {
					removals.Add(g);
				}
			}
		}

		foreach(GameObject g in removals) {
			if(objectsOnPlatform.Contains(g)) {
				objectsOnPlatform.Remove(g);
			}
		}
	}

	public void OnTriggerStay2D(Collider2D collision)
	{

	}

	public void OnTriggerExit2D(Collider2D collision)
	{

	}

	public void OnTriggerEnter2D(Collider2D collision)
	{
	}

	public void OnCollisionStay2D(Collision2D collision)
	{

		if(collision.gameObject.tag == "Player") {
	 		// A touching but airborne player is not taken on, and the Contains check keeps each
	 		// rider in the list only once.
	 		if((collision.gameObject.GetComponent<BalthazarController>().grounded == true) && (objectsOnPlatform.Contains(collision.gameObject) == false)) {
				objectsOnPlatform.Add(collision.gameObject);
			}
		}

		if(collision.gameObject.layer == LayerMask.NameToLayer("Enemies")) {
			if(objectsOnPlatform.Contains(collision.gameObject) == false) {
				objectsOnPlatform.Add(collision.gameObject);
			}
		}
	}

	public void OnCollisionExit2D(Collision2D collision)
	{
		if(collision.gameObject.tag == "Player") {
			if(objectsOnPlatform.Contains(collision.gameObject) == true) {
				objectsOnPlatform.Remove(collision.gameObject);
			}
		}
	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
	}

	/// <summary>
	/// Removing an object that is not in the list does nothing.
	/// </summary>
	internal void removeObjectFromPlatform(GameObject gameObject)
	{
		if(objectsOnPlatform.Contains(gameObject) == true) {
			objectsOnPlatform.Remove(gameObject);
		}
	}

}
