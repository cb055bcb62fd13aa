/*
 * Plays the closing exchange between Dustin and Balthazar. Its endScene only calls the base
 * version, so Dustin gets no travel order; only the camera follow is re-enabled and Balthazar gets
 * the base FreezeEffect.
 */
using UnityEngine;

public class FinalScene : Cutscene {

	public FinalScene()
	{
		
	}

	
	public override void endScene ()
	{
		

		base.endScene ();
		
		

	}

	public override void initializeScene(){


		base.initializeScene ();
		
		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		this.participants.Add (GameObject.Find ("Dustin").GetComponent<Dustin>());


		// d must already be set by base.initializeScene, which only assigns it when a Dustin
		// object is found.
		d.applyEffect (new ThoughtFloatingTextEvent ("You did it! Fantastic!", 2.0f, 0, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Just like that time you fought the neighbor's cat!", 3.0f, 2.0f, dColor, true));
		b.applyEffect (new ThoughtFloatingTextEvent ("Arf! Yap! Yap! Woof!", 2.0f, 5.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("This memory... It feels...", 2.5f, 7.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("So real. Look!", 2.0f, 9.5f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("The fridge, it's opening! We are free of this place!", 3.0f, 11.5f, dColor, true));

	}
	
	public override void ProcessScene(){

		base.ProcessScene ();
	}
	
	
}
