/*
 * Opening cutscene. When first processed, it queues a run of Dustin's thought lines with one reply
 * from Balthazar; when finished, it sends Dustin to the FirstDestination object.
 */
using UnityEngine;

public class IntroductoryScene : Cutscene {

	public IntroductoryScene()
	{
		
	}

	
	public override void endScene ()
	{
		base.endScene ();
		d.travelTo (GameObject.Find ("FirstDestination").transform.position);
	}

	public override void initializeScene(){
		
		base.initializeScene ();
		
		// The participant list decides both when the scene ends and where the camera points. The
		// base ProcessScene waits until every listed Mob has no active effects, and
		// zoomCameraOnParticipants centres on the average of their positions.
		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		this.participants.Add (GameObject.Find ("Dustin").GetComponent<Dustin>());

		d.applyEffect (new ThoughtFloatingTextEvent ("Balthazar! Goooooooood boy!", 2.0f, 0, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("I'm so happy! I thought...", 2.0f, 2.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("I was stuck here... all alone... ", 3.0f, 4.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Forever.", 1.5f, 7.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("I wish we could get out. Any ideas?", 3.0f, 8.5f, dColor, true));
		b.applyEffect (new ThoughtFloatingTextEvent ("Woof! Woof! Arf!", 1.5f, 11.5f, Color.white, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("The fridge? Okay, let's find it.", 3.0f, 13.0f, dColor, true));


	}
	
	public override void ProcessScene(){

		base.ProcessScene ();
	}
}
