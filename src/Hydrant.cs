/*
 * Gives Checkpoint a hydrant look. Checking it swaps in the statechange sprite, sets the
 * HydrantLight child to intensity 3 and shows HydrantBone. The pee-possibility pair switches
 * between the hydrant and hydrant_simple sprites and shows or hides the bone, but only while
 * checkPoint is false. animateCheckedPoint turns the bone 1 degree per call.
 */
using UnityEngine;

public class Hydrant : Checkpoint {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Does not call the base version, so rotating the bone is all this does.
	/// </summary>
	public override void animateCheckedPoint(){
		foreach (Transform child in transform) {
			if (child.gameObject.name == "HydrantBone") {
				child.Rotate (0,0,1);
			}
		}
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update ();
	}

	    public override void changeCheckPointState(){
			base.changeCheckPointState();
			// Runs after the base call, so this sprite replaces whatever the base set.
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Devices/Hydrant/statechange");
			
			foreach(Transform child in transform){
				if(child.gameObject.name == "HydrantLight"){
					child.gameObject.GetComponent<Light>().intensity = 3;
				}
				if(child.gameObject.name == "HydrantBone"){
					child.gameObject.GetComponent<SpriteRenderer>().enabled = true;
				}
			}
		}
		public override void peeOnCheckPoint ()
		{
			base.peeOnCheckPoint ();
		}

		public override void animateWellDoneMessage ()
		{
			base.animateWellDoneMessage ();
		}

		public override void startAnimatingPeePossibility (){
		    // Once checkPoint is true, the checked sprite and bone stay as changeCheckPointState
		    // left them.
		    if(!checkPoint){
				GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Devices/Hydrant/hydrant");
				foreach(Transform child in transform){
					if(child.gameObject.name == "HydrantBone"){
					   child.gameObject.GetComponent<SpriteRenderer>().enabled = true;
					}
				}
			}
		}

		public override void stopAnimatingPeePossibility (){
	          if(!checkPoint){
				// Mirrors startAnimatingPeePossibility, so an unchecked hydrant goes back to the
				// plain sprite with the bone hidden.
				GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Devices/Hydrant/hydrant_simple");
			    foreach(Transform child in transform){
					if(child.gameObject.name == "HydrantBone"){
					   child.gameObject.GetComponent<SpriteRenderer>().enabled = false;
					}
				}
			}
		}
}
