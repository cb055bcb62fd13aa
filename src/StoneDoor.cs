/*
 * activate sets open and fires the Press animation. Once open has lasted delayTime seconds, every
 * frame shrinks the BoxCollider2D's height and y offset toward minheight and minoffset by speed.
 * UnPressPlate moves them back toward the max values in steps of 0.01.
 */
using UnityEngine;

public class StoneDoor : ActivatedDevice {
	public float pressed;
	public bool open, getsback;

	public float minheight = 0.08920884f;
	public float minoffset = -0.8103952f;
	public float delayTime = 0.2f;
	public float speed = 0.1f;
	public float maxheight = 1.678831f;
	public float maxoffset = -0.01558447f;

	float timeElapsed;

	// Use this for initialization
	void Start () {
	
	}

	public override void activate ()
	{
		base.activate ();

		open = true;
		GetComponent<Animator> ().SetTrigger ("Press");
	}

	void Update()
	{
		if (open) {
			// timeElapsed is never reset, so openDoor keeps running each frame after the delay; it
			// changes nothing once the targets are reached.
			timeElapsed += Time.deltaTime;
			if(timeElapsed > delayTime)
				openDoor ();
		}
	}

	void openDoor()
	{
		Vector2 tmp = GetComponent<BoxCollider2D> ().size;
		Vector2 tmpOffset = GetComponent<BoxCollider2D> ().offset;

		// MoveTowards never overshoots: from maxheight 1.678831 to 0.08920884 at 0.1 per frame
		// takes 16 frames, and the offset's 0.795 gap takes 8.
		tmp.y = Mathf.MoveTowards (tmp.y, minheight, speed);
		tmpOffset.y = Mathf.MoveTowards (tmpOffset.y, minoffset, speed);
		GetComponent<BoxCollider2D> ().size = tmp;
		GetComponent<BoxCollider2D> ().offset = tmpOffset;

	}

	void UnPressPlate()
	{
		Vector2 tmp = GetComponent<BoxCollider2D> ().size;
		Vector2 tmpOffset = GetComponent<BoxCollider2D> ().offset;
		
		// Uses a fixed 0.01 step rather than speed.
		tmp.y = Mathf.MoveTowards (tmp.y, maxheight, 0.01f);
		tmpOffset.y = Mathf.MoveTowards (tmpOffset.y, maxoffset, 0.01f);
		GetComponent<BoxCollider2D> ().size = tmp;
		GetComponent<BoxCollider2D> ().offset = tmpOffset;
	}
}
