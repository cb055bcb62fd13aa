/*
 * Opens once Balthazar comes near: it plays the Opening trigger, marks open and applies a
 * well-done effect. While open, the portal light brightens each frame. When the animator reaches
 * the Open state, the whirl sprite appears and the light jumps to 4. From then on, every frame
 * spins the whirl, pulses the light, shows the cursor and turns on the victory button's text,
 * image and effects.
 */
using UnityEngine;

public class FridgePortal : MonoBehaviour {


	public bool exitPortal;
	public bool open;
	bool whirlInitialized;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Squared distance, so the check below against 5 means within about 2.24 units.
	/// </summary>
	public float getDistanceFromBalthazar(){
		Vector3 bP = GameObject.Find ("Balthazar").transform.position;
		return (transform.position - bP).sqrMagnitude;
	}
	
	void FixedUpdate () {
		if (getDistanceFromBalthazar () < 5) {
			if(!open){
				GetComponent<Animator> ().SetTrigger ("Opening");
				open = true;
				GameObject.Find ("Balthazar").GetComponent<BalthazarController> ().applyEffect (new AnimateWellDoneMessageEffect (3));
			}
		}
	}

	void Update()
	{
		if (open) {
			// Adds 0.01 per frame until the whirl starts, after which the pulse below overwrites
			// it.
			GameObject.Find ("FridgePortalLight").GetComponent<Light> ().intensity += 0.01f;
		}

		if(open && !whirlInitialized){
			if(GetComponent<Animator> ().GetCurrentAnimatorStateInfo(0).IsName("Open")){
				GameObject.Find ("FridgePortalWhirl").GetComponent<SpriteRenderer>().enabled = true;
				GameObject.Find ("FridgePortalLight").GetComponent<Light> ().intensity = 4;
				whirlInitialized = true;
			}
		}

		if (whirlInitialized) {
			GameObject.Find("FridgePortalWhirl").transform.Rotate(new Vector3 (0, 0, 1));
			// |sin(2t)| runs 0 to 1, so intensity swings between 2 and 5, repeating every π/2 ≈
			// 1.57 s.
			GameObject.Find ("FridgePortalLight").GetComponent<Light> ().intensity =  2 + 3 * Mathf.Abs(Mathf.Sin (Time.time * 2));
			Cursor.visible = true;
			GameObject.Find ("ButtonText").GetComponent<UnityEngine.UI.Text> ().enabled = true;
			GameObject.Find ("VictoryButton").GetComponent<UnityEngine.UI.Button> ().enabled = true;
			GameObject.Find ("VictoryButton").GetComponent<UnityEngine.UI.Shadow>().enabled = true;
			GameObject.Find ("VictoryButton").GetComponent<UnityEngine.UI.Outline>().enabled = true;
			GameObject.Find ("VictoryButton").GetComponent<UnityEngine.UI.Image>().enabled = true;
		}
	}
}
