/*
 * Gives Checkpoint a forest-trunk look; each override calls the base version first. Checking it
 * sets the checked sprite, TrunkLight intensity 3 and shows TrunkBone. animateCheckedPoint turns
 * the bone 1 degree per call. The pee-possibility pair shows the checked sprite and the bone, or
 * the plain sprite with the bone hidden, only while checkPoint is false.
 */
using UnityEngine;

public class TrunkCheckpoint : Checkpoint {

	public override void animateCheckedPoint(){
		// Unlike Hydrant, the base animation runs before the bone turns.
		base.animateCheckedPoint ();
		foreach (Transform child in transform) {
			if (child.gameObject.name == "TrunkBone") {
				child.Rotate (0,0,1);
			}
		}
	}

	public override void changeCheckPointState ()
	{
		base.changeCheckPointState ();
		GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprites/Devices/ForestCheckpoint/ForestCheckpointChecked");
		
		foreach (Transform child in transform) {
			if (child.gameObject.name == "TrunkLight") {
				child.gameObject.GetComponent<Light> ().intensity = 3;
			}
			if (child.gameObject.name == "TrunkBone") {
				child.gameObject.GetComponent<SpriteRenderer> ().enabled = true;
			}
		}
	}

	public override void startAnimatingPeePossibility ()
	{
		base.startAnimatingPeePossibility ();
		// checkPoint is read after the base call, so any change the base makes counts here.
		if (!checkPoint) {
			// Uses the same sprite as the checked state, so a possible pee looks checked until
			// stopPeePossibility puts the plain sprite back.
			GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprites/Devices/ForestCheckpoint/ForestCheckpointChecked");
			foreach (Transform child in transform) {
				if (child.gameObject.name == "TrunkBone") {
					child.gameObject.GetComponent<SpriteRenderer> ().enabled = true;
				}
			}
		}
	}

	public override void stopAnimatingPeePossibility ()
	{
		base.stopAnimatingPeePossibility ();
		// A checked trunk keeps its checked sprite and visible bone when the hint stops.
		if (!checkPoint) {
			GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprites/Devices/ForestCheckpoint/ForestCheckpoint");
			foreach (Transform child in transform) {
				if (child.gameObject.name == "TrunkBone") {
					child.gameObject.GetComponent<SpriteRenderer> ().enabled = false;
				}
			}
		}
	}

	public override void peeOnCheckPoint ()
	{
		base.peeOnCheckPoint ();
	}
}
