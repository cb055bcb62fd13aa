/*
 * Scripts an exchange in which Dustin's thoughts are interleaved with two lines from Balthazar,
 * all queued at scene start. When the scene ends, Dustin is sent to the TwelfthDestination object.
 */
using UnityEngine;

public class BossTutorialScene : Cutscene {

	public BossTutorialScene()
	{
		
	}

	
	public override void endScene ()
	{
		base.endScene ();
		d.travelTo (GameObject.Find ("TwelfthDestination").transform.position);
	}

	public override void initializeScene(){

		base.initializeScene ();

		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		this.participants.Add (GameObject.Find ("Dustin").GetComponent<Dustin>());

		d.applyEffect (new ThoughtFloatingTextEvent ("We're in trouble.", 2.0f, 0, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("The only way ahead is blocked by the...", 3.0f, 2.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("meanest, fattest cat I've ever seen. ", 3.0f, 5.0f, dColor, true));
		// Balthazar's lines go through b, which the base initializeScene fills in. That is why
		// base.initializeScene must run before these calls, or b would still be null.
		b.applyEffect (new ThoughtFloatingTextEvent ("Rwrwrwrwrw! Woof! Rwrwrwrwrwr!", 2.0f, 8.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Don't worry?! It's the Catulhu! Catken!", 3.0f, 10.0f, dColor, true));
		b.applyEffect (new ThoughtFloatingTextEvent ("Worrrrrf! Arrf! WRWRWRWRW!", 2.0f, 13f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("You are the bravest canine I know. Good luck!", 3.0f, 15f, dColor, true));
	}
	
	public override void ProcessScene(){
		
		base.ProcessScene ();
	}
	
}
