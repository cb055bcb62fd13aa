/*
 * Moves its object 0.1 units per frame for each held arrow key, flipping the sprite to face left
 * or right. Pressing F makes the main camera follow this object and parents the camera to it, and
 * freezes the Balthazar controller when that object exists.
 */
using UnityEngine;

public class FlyingBalthazar : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.F)) {
			GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>().objectToFollow = this.gameObject;
			GameObject.Find("MainCamera").transform.parent = this.transform;

			if(GameObject.Find("Balthazar") != null) {
				GameObject.Find("Balthazar").GetComponent<BalthazarController>().frozen = true;
			}
		}

		if(Input.GetKey(KeyCode.RightArrow)) {
			GetComponent<SpriteRenderer>().flipX = false;

			transform.position += new Vector3(0.1f, 0f, 0);

		}

		if(Input.GetKey(KeyCode.LeftArrow)) {
			transform.position += new Vector3(-0.1f, 0f, 0);
			GetComponent<SpriteRenderer>().flipX = true;
		}

		if(Input.GetKey(KeyCode.DownArrow)) {
			transform.position += new Vector3(0, -0.1f, 0);

		}

		if(Input.GetKey(KeyCode.UpArrow)) {
			transform.position += new Vector3(0, 0.1f, 0);
		}

	}


}
