/*
 * Queues five thought lines for Dustin when the scene starts. When the scene ends, it runs the
 * base camera and freeze steps and then sends Dustin to the EightDestination object.
 */
using UnityEngine;

public class BedJumpingTutorialScene : Cutscene {

	public BedJumpingTutorialScene()
	{
		
	}

	
	public override void endScene ()
	{
		base.endScene ();
		d.travelTo (GameObject.Find ("EightDestination").transform.position);
		
	}

	public override void initializeScene(){
		
		
		base.initializeScene ();
		
		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		this.participants.Add (GameObject.Find ("Dustin").GetComponent<Dustin>());

		d.applyEffect (new ThoughtFloatingTextEvent ("I feel weaker every second.", 2.0f, 0, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("We should hurry.", 2.0f, 2.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Remember how we bounced off the bed?", 2.0f, 4.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("You loved it.", 1.5f, 6.0f, dColor, true));
		// This is the only line drawn in Color.white instead of dColor. Because dColor also
		// defaults to white, the two look the same unless dColor is changed.
		d.applyEffect (new ThoughtFloatingTextEvent ("The training is about to pay off!", 2.0f, 7.5f, Color.white, true));
	}
	
	public override void ProcessScene(){
		
		base.ProcessScene ();
	}
}
