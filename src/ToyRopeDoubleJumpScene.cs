/*
 * Queues alternating lines from Balthazar and Dustin at scene start. After the base wrap-up at
 * scene end, it sends Dustin to the FifthDestination object.
 */
using UnityEngine;

public class ToyRopeDoubleJumpScene : Cutscene {

	public ToyRopeDoubleJumpScene()
	{
		
	}

	
	public override void endScene ()
	{
		
		base.endScene ();
		
		d.travelTo (GameObject.Find ("FifthDestination").transform.position);

	}

	public override void initializeScene(){
		

		base.initializeScene ();
		
		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		this.participants.Add (GameObject.Find ("Dustin").GetComponent<Dustin>());
		
		// Balthazar speaks first at 0. The third values then chain by each line's second value,
		// for example 4.0 + 1.5 = 5.5 and 5.5 + 1.5 = 7.
		b.applyEffect (new ThoughtFloatingTextEvent ("Woof! Yap! Woooooooof!", 2.0f, 0, Color.white, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Agreed. Best dog climber ever.", 2.0f, 2.0f, dColor, true));
		// The lines mix Color.white and dColor, which match while dColor keeps its white default.
		d.applyEffect (new ThoughtFloatingTextEvent ("Balthazar?", 1.5f, 4.0f, Color.white, true));
		b.applyEffect (new ThoughtFloatingTextEvent ("Rrowrf?", 1.5f, 5.5f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("I feel sick. My head is spinning...", 2.0f, 7f, Color.white, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("I can't remember anything. ", 2.0f, 9.0f, Color.white, true));
		b.applyEffect (new ThoughtFloatingTextEvent ("Woorrf! Arffwoorf! Rrrrawrf!", 2.0f, 11.0f, Color.white, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Okay, I trust you. Let's go.", 2.0f, 13.0f, Color.white, true));

	}
	
	public override void ProcessScene(){

		base.ProcessScene ();
	}
}
