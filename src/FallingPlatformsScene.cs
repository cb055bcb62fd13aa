/*
 * Queues five of Dustin's thought lines when the scene starts. When the base scene loop ends the
 * scene, it runs the shared end steps and then sends Dustin to the ThirdDestination object.
 */
using UnityEngine;

public class FallingPlatformsScene : Cutscene {

	public FallingPlatformsScene()
	{
		
	}

	
	public override void endScene ()
	{
		base.endScene ();
		d.travelTo (GameObject.Find ("ThirdDestination").transform.position);
	}

	public override void initializeScene(){
		

		base.initializeScene ();
		
		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		this.participants.Add (GameObject.Find ("Dustin").GetComponent<Dustin>());


		// The timing numbers chain: the third values 0, 3, 6, 9 and 12 are each the previous third
		// value plus its second value of 3.0.
		d.applyEffect (new ThoughtFloatingTextEvent ("This place is so strange. No matter how far I go...", 3.0f, 0, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("I always end up where I started.", 3.0f, 3.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Glad you're here to lead the way doggy.", 3.0f, 6.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Be careful with those tables ahead.", 3.0f, 9.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("They don't seem very stable. ", 2.0f, 12.0f, dColor, true));

	}
	
	public override void ProcessScene(){

		base.ProcessScene ();
	}
}
