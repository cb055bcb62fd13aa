/*
 * Spins a child named BallIndicator every frame, and when Balthazar is inside the trigger during a
 * physics step with a latched up press (arrow, W or joystick button 3), puts a new ToyBall prefab
 * at this position. If a ToyBall already exists, every Ball-tagged object is removed first, so one
 * fresh ball results.
 */
using UnityEngine;

public class BallHidingPlace : MonoBehaviour {

	public bool ballSpawned;
	// A press seen in Update waits for the next physics step, whose trigger callbacks read it.
	bool upPressed;
	bool upPressedThisStep;

	public void Update(){
		moveBall ();
		if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Joystick1Button3)){
			upPressed = true;
		}
	}

	public void FixedUpdate(){
		// Copying and then clearing makes one press count for a single physics step: a second
		// FixedUpdate before the next Update reads false.
		upPressedThisStep = upPressed;
		upPressed = false;
	}

	void moveBall(){
		foreach (Transform thisChild in transform) {
			if(thisChild.gameObject.name == "BallIndicator"){
				thisChild.Rotate(new Vector3(0,0,1));
			}
		}
	}

	public void OnTriggerStay2D(Collider2D collision){

		if (collision.gameObject.name == "Balthazar") {
			if(upPressedThisStep){
				// Existence is tested by the name ToyBall, but removal finds objects by the Ball
				// tag.
				if (!ballExists()) {
					spawnBall ();
				} else {
					destroyExistingBall();
					spawnBall();
				}
			}
		 }
	}

	void spawnBall(){
		GameObject ball = (GameObject)Instantiate (Resources.Load("Prefabs/Devices/ToyBall"));
		ball.name = "ToyBall";
		ball.transform.position = transform.position;
	}

	void destroyExistingBall(){
		GameObject[] gameObj = GameObject.FindGameObjectsWithTag("Ball");
		foreach(GameObject each in gameObj){
			each.GetComponent<ToyBall>().reverseAttraction();
			Destroy(each);
		}
	}

	bool ballExists(){
		if (GameObject.Find ("ToyBall") != null) {
			return true;
		} else {
			return false;
		}
	}
}
