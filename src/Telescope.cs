/*
 * Lets Balthazar look through the telescope. Any collider entering the trigger shows a bobbing
 * KeyTip. The telescope key freezes Balthazar, points FollowPlayerCamera at SpaceFrisbee and shows
 * the TelescopeUI children. Horizontal input then switches between frisbee and rocket with a 0.5 s
 * cooldown, and the key again unfreezes him and returns the camera to him. Start must cache b, c
 * and keyTip first.
 */
using UnityEngine;

public class Telescope : MonoBehaviour {

	public BalthazarController b;
	public FollowPlayerCamera c;
	public bool firstTime;
	bool lookingAtFrisbee;
	Vector3 keyTipOriginalPos;
	GameObject keyTip;
	public int sceneNumber;
	const int FRISBEE = 0;
	const int ROCKET = 1;
	public GameObject lookingAt;
	bool balthazarIsNear;
	float toggleDelay = 0.5f;
	/// <summary>
	/// Starts above toggleDelay so the first horizontal input switches at once.
	/// </summary>
	float toggleTimer = 1;

	/// <summary>
	/// Does not check which collider entered; any one sets balthazarIsNear.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D collision){
			balthazarIsNear = true;
			enableKeyTip ();
	}

	void enableKeyTip(){
			keyTip.GetComponent<SpriteRenderer> ().enabled = true;
	}

	public void OnTriggerExit2D(Collider2D collision){
		balthazarIsNear = false;
		disableKeyTip ();
	}

	void disableKeyTip(){
			keyTip.GetComponent<SpriteRenderer> ().enabled = false;
	}

	void lookAtFrisbee(){
		lookingAtFrisbee = true;
		b.frozen = true;
		// Each new look starts on the frisbee, whatever view was shown last time.
		sceneNumber = FRISBEE;
		c.objectToFollow = GameObject.Find ("SpaceFrisbee");
		// firstTime turns true after the first look, so the star particle effect is applied once.
		if(!firstTime){
			b.applyEffect (new StarParticlesEffectOnFrisbee ());
			firstTime = true;
		}
		c.teleport ();
		foreach (Transform i in GameObject.Find("TelescopeUI").transform) {
			i.gameObject.GetComponent<MovingUIElement>().enabled = true;
			i.gameObject.GetComponent<SpriteRenderer>().enabled = true;
		}
	}

	// Use this for initialization
	void Start () {
		b = GameObject.Find ("Balthazar").GetComponent<BalthazarController> ();
		c = GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ();
		foreach (Transform thisChild in transform) {
			if(thisChild.gameObject.name == "KeyTip"){
				keyTip = thisChild.gameObject;
				keyTipOriginalPos = keyTip.transform.localPosition;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (lookingAtFrisbee) {
			if(Input.GetKeyDown(KeyBindings.TelescopeKey())) stopLookingAtFrisbee ();
			// Holding the axis switches about every 0.5 s: the timer resets to 0 here, and the
			// separate if below adds this frame's deltaTime straight away.
			if (Input.GetAxis("Horizontal") != 0 && toggleTimer >= toggleDelay) {
				toggleTelescopeView(Mathf.Sign(Input.GetAxis("Horizontal")));
				toggleTimer = 0;
			} if (toggleTimer < toggleDelay) {
				toggleTimer += Time.deltaTime;
			}
		}
		else if (balthazarIsNear) {
			// The else keeps this same key press from closing the view in the frame it opens,
			// since lookingAtFrisbee is only read next frame.
			if(Input.GetKeyDown(KeyBindings.TelescopeKey()))lookAtFrisbee ();
			floatKeyTip ();
		}

	}
	
	/// <summary>
	/// Flips sceneNumber between FRISBEE and ROCKET. With two views, either direction gives
	/// the same result, and any other sceneNumber leaves the view unchanged.
	/// </summary>
	void toggleTelescopeView(float direction){

		if(sceneNumber == FRISBEE){
			sceneNumber = ROCKET;
		} else if(sceneNumber == ROCKET){
			sceneNumber = FRISBEE;
		}

		// After the flip, the camera follows the newly chosen object and teleports to it.
		if(sceneNumber == FRISBEE){
			c.objectToFollow = GameObject.Find ("SpaceFrisbee");
			c.teleport ();
		} if (sceneNumber == ROCKET) {
			c.objectToFollow = GameObject.Find("SpaceRocket");
			c.teleport();
		}
	}

	void floatKeyTip(){
		keyTip.transform.localPosition  = new Vector3(keyTip.transform.localPosition.x,keyTipOriginalPos.y + Mathf.Sin(Time.time*3)*0.2f, 0);
	}

	void stopLookingAtFrisbee(){
		lookingAtFrisbee = false;
		b.frozen = false;
		// Follows Balthazar again and jumps there, then hides and stops each TelescopeUI element.
		c.objectToFollow = b.gameObject;
		c.teleport ();
		foreach (Transform i in GameObject.Find("TelescopeUI").transform) {
			i.gameObject.GetComponent<MovingUIElement>().enabled = false;
			i.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		}
	}
}
