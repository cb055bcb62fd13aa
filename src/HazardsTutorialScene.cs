/*
 * Queues four of Dustin's thought lines at scene start and, after the shared base end steps, sends
 * Dustin to the NinthDestination object.
 */
using UnityEngine;

public class HazardsTutorialScene : Cutscene {

	public HazardsTutorialScene()
	{
		
	}

	
	public override void endScene ()
	{
		
		base.endScene ();
		
		// Comes after base.endScene has re-enabled the FollowPlayerCamera and applied a
		// FreezeEffect to Balthazar, so the travel order is given once the shared wrap-up is done.
		d.travelTo (GameObject.Find ("NinthDestination").transform.position);

	}

	public override void initializeScene(){
		

		base.initializeScene ();
		
		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		this.participants.Add (GameObject.Find ("Dustin").GetComponent<Dustin>());
		

		
		d.applyEffect (new ThoughtFloatingTextEvent ("We're getting closer!", 2.0f, 0, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("But it's also getting more dangerous.", 3.0f, 2.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("I've seen your mortal enemies ahead.", 3.0f, 5.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Grapetonite and kryptolate! Careful!", 3.0f, 8f, dColor, true));
	}
	
	public override void ProcessScene(){
		
		base.ProcessScene ();
	}
}
