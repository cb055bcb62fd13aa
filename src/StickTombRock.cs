/*
 * One-time pull: Balthazar entering shows the ToolTip child, bobbing. F applies
 * StickPulledOutOfTombEffect to Balthazar and sets pulled, which hides the tip for good.
 */
using UnityEngine;

public class StickTombRock : MonoBehaviour {

	public bool balNear, pulled;
	public GameObject toolTip;
	Vector3 keyTipOriginalPos;


	// Use this for initialization
	void Start () {
		foreach(Transform thisChild in transform){
			if(thisChild.gameObject.name == "ToolTip"){
				keyTipOriginalPos = thisChild.localPosition;
				toolTip = thisChild.gameObject;
			}
		}
	}

	// Update is called once per frame
	void Update () {  
		// pulled is checked here and in OnTriggerEnter2D, so after one pull neither the tip nor a
		// second pull can happen.
		if (balNear && !pulled) {
			floatToolTip ();
			if (Input.GetKeyDown (KeyCode.F)) {
				pullStick ();
				pulled = true;
				toolTip.GetComponent<SpriteRenderer> ().enabled = false;
			}
		}
	}

	public void OnTriggerExit2D(Collider2D collision){
		if (collision.gameObject.name == "Balthazar") {
			balNear = false;
			toolTip.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	public void OnTriggerEnter2D(Collider2D collision){
		if (collision.gameObject.name == "Balthazar" && !pulled) {
			balNear = true;
			toolTip.GetComponent<SpriteRenderer> ().enabled = true;
		}
	}

	void floatToolTip(){
		// Bobs ±0.2 units around the tip's starting y, one cycle about every 2.1 s.
		toolTip.transform.localPosition  = new Vector3(toolTip.transform.localPosition.x,keyTipOriginalPos.y + Mathf.Sin(Time.time*3)*0.2f, 0);
	}



	void pullStick(){
		GameObject bal = GameObject.Find ("Balthazar");
		bal.GetComponent<BalthazarController> ().applyEffect (new StickPulledOutOfTombEffect ());
	}
}
