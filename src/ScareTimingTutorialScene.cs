/*
 * Queues Dustin's thought lines and one Balthazar reply at scene start, then sends Dustin to the
 * SeventhDestination object once the scene ends or is skipped.
 */
using UnityEngine;

public class ScareTimingTutorialScene : Cutscene {

	public ScareTimingTutorialScene()
	{
		
	}

	
	public override void endScene ()
	{
		
		base.endScene ();
		
		d.travelTo (GameObject.Find ("SeventhDestination").transform.position);

	}

	public override void initializeScene(){
		
		
		base.initializeScene ();
		
		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		this.participants.Add (GameObject.Find ("Dustin").GetComponent<Dustin>());
		
		d.applyEffect (new ThoughtFloatingTextEvent ("Marvelous!", 1.5f, 0, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Balthazar?", 1.5f, 1.5f, dColor, true));
		// The third values chain by adding each second value: 3.0 + 3.0 = 6.0 for the next call
		// and, later, 14.0 + 4.0 = 18.0 for the last.
		d.applyEffect (new ThoughtFloatingTextEvent ("Just tell me - this isn't about the cheesecake...", 3.0f, 3.0f, dColor, true));
		//6
		d.applyEffect (new ThoughtFloatingTextEvent ("like last christmas?", 3.0f, 6.0f, dColor, true));
		// Drawn through b, which the base initializeScene assigns, so that call has to come first.
		b.applyEffect (new ThoughtFloatingTextEvent ("Arf! Rooff! Roogfr!", 2.0f, 9.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Hey, i KNOW you are here to help...", 3.0f, 11.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("I'm just joking. I remember it was hilarious by the way.", 4.0f, 14.0f, dColor, true));
		//18
		d.applyEffect (new ThoughtFloatingTextEvent ("I remember!", 2.0f, 18.0f, dColor, true));
	}
	
	public override void ProcessScene(){
		
		base.ProcessScene ();
	}
}
