/*
 * Queues three Dustin lines and one Balthazar line when the scene starts. On end, it runs the base
 * wrap-up and sends Dustin to the SixthDestination object.
 */
using UnityEngine;

public class ScareTutorialScene : Cutscene {

	public ScareTutorialScene()
	{
		
	}

	
	public override void endScene ()
	{
		
		base.endScene ();
		
		d.travelTo (GameObject.Find ("SixthDestination").transform.position);
	}

	public override void initializeScene(){
		
		
		base.initializeScene ();
		
		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		this.participants.Add (GameObject.Find ("Dustin").GetComponent<Dustin>());
		
		d.applyEffect (new ThoughtFloatingTextEvent ("Don't mean to scare you but...", 2.0f, 0, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("There is a vacuum cleaner below...", 3.0f, 2.0f, dColor, true));
		// Uses Color.white directly. dColor defaults to the same colour, so this only differs if
		// dColor is changed.
		b.applyEffect (new ThoughtFloatingTextEvent ("Arf! Whine! Whine!", 2.0f, 5.0f, Color.white, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("You can do it boy. Go!", 2.0f, 7.0f, dColor, true));

	}
	
	public override void ProcessScene(){
		
		
		base.ProcessScene ();
	}
}
