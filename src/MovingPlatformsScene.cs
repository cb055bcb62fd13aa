/*
 * Queues a short monologue from Dustin with one Balthazar line at scene start. After the base loop
 * ends the scene, Dustin is sent to the SecondDestination object.
 */
using UnityEngine;

public class MovingPlatformsScene : Cutscene {

	public MovingPlatformsScene()
	{
		
	}

	
	public override void endScene ()
	{
		base.endScene ();
		d.travelTo (GameObject.Find ("SecondDestination").transform.position);
	}

	public override void initializeScene(){
		
		base.initializeScene ();
		
		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		this.participants.Add (GameObject.Find ("Dustin").GetComponent<Dustin>());
		
		d.applyEffect (new ThoughtFloatingTextEvent ("It's so weird. I can float around... ", 2.0f, 0, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("But can't touch anything.", 3.0f, 2.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("I feel like a ghost.", 3.0f, 5f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Am I a ghost?", 2.0f, 8f, dColor, true));
		// The third values continue the chain from earlier lines: 8 + 2.0 = 10 for this call, and
		// 10 + 2.0 gives the next call's 12.
		b.applyEffect (new ThoughtFloatingTextEvent ("Woooof! Ruff-ruff!", 2.0f, 10f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("You're right - let's just move on.", 3.0f, 12f, dColor, true));
	}
	
	public override void ProcessScene(){
		
		base.ProcessScene ();
	}
}
