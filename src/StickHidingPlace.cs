/*
 * Gives Balthazar a place to get the stick back after StickPulledFromTheRock is set, while his
 * mouth is free. Entering shows a bobbing tooltip. Pressing F moves the existing Stick here and
 * hands it to grabStick, or spawns a new Stick prefab here. Start must cache b and the ToolTip
 * child before any trigger fires.
 */
using UnityEngine;

public class StickHidingPlace : MonoBehaviour {

	private BalthazarController b;
	public bool balNear;
	public GameObject toolTip;
	Vector3 keyTipOriginalPos;

	public void OnTriggerExit2D(Collider2D collision){
		if (collision.gameObject.name == "Balthazar") {
			balNear = false;
			toolTip.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	public void OnTriggerEnter2D(Collider2D collision){
		// The conditions are checked only on entry: if they become true while Balthazar is already
		// inside, the tooltip waits for re-entry.
		if (collision.gameObject.name == "Balthazar" && b.mouthFree() && b.StickPulledFromTheRock) {
			balNear = true;
			toolTip.GetComponent<SpriteRenderer> ().enabled = true;
		}
	}

	void floatToolTip(){
		// y = original + 0.2·sin(3t), bobbing ±0.2 units with a period of about 2.1 s.
		toolTip.transform.localPosition  = new Vector3(toolTip.transform.localPosition.x,keyTipOriginalPos.y + Mathf.Sin(Time.time*3)*0.2f, 0);
	}

	// Use this for initialization
	void Start () {
		b = GameObject.Find ("Balthazar").GetComponent<BalthazarController> ();
		foreach(Transform thisChild in transform){
			if(thisChild.gameObject.name == "ToolTip"){
				keyTipOriginalPos = thisChild.localPosition;
				toolTip = thisChild.gameObject;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (balNear) {
			floatToolTip ();
			if (Input.GetKeyDown (KeyCode.F) && b.mouthFree () && b.StickPulledFromTheRock) {
				pullStick ();
				toolTip.GetComponent<SpriteRenderer> ().enabled = false;
			}
		}
	}


	void pullStick(){
		//get Stick if it is not inside the mouth
		if (GameObject.Find ("Stick") != null) {
			// A stick found by name, not held in the mouth, is moved here and then grabbed.
			GameObject.Find ("Stick").transform.position = transform.position;
			b.grabStick (GameObject.Find ("Stick").GetComponent<Stick> ());
		} else {
			GameObject stickObject = Instantiate (Resources.Load ("Prefabs/Devices/Forest/Stick")) as GameObject;
			// Renamed so later Find("Stick") calls locate this copy; it is placed but not passed
			// to grabStick.
			stickObject.name = "Stick";
			stickObject.transform.position = transform.position;
		}
	}
}
