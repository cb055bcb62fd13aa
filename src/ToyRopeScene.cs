/*
 * Queues four Dustin lines and one Balthazar reply at scene start. When the scene ends or is
 * skipped, the base wrap-up runs and Dustin is sent to the FourthDestination object.
 */
using UnityEngine;

public class ToyRopeScene : Cutscene {

	public ToyRopeScene()
	{
		
	}

	
	public override void endScene ()
	{
		
		base.endScene ();
		
		d.travelTo (GameObject.Find ("FourthDestination").transform.position);

	}

	public override void initializeScene(){


		base.initializeScene ();
		
		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		this.participants.Add (GameObject.Find ("Dustin").GetComponent<Dustin>());
		
		d.applyEffect (new ThoughtFloatingTextEvent ("That rope is the only way up.", 3.0f, 0, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("My memory is all fuzzy, but...", 3.0f, 3.0f, dColor, true));
		// The longest line here has a second value of 4.0, so the chain moves from 6.0 to 10.0 for
		// Balthazar's reply.
		d.applyEffect (new ThoughtFloatingTextEvent ("I remember you loved playing with toy ropes. Am I right?", 4.0f, 6.0f, dColor, true));
		b.applyEffect (new ThoughtFloatingTextEvent ("Ar roooof! Arf! Arf!", 1.5f, 10.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Then this shouldn't be a problem. Go get it boy!", 3.0f, 11.5f, dColor, true));
	}
	
	public override void ProcessScene(){
		
		base.ProcessScene ();
	}
}
