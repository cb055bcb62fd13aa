/*
 * Plays a cutscene in which five of Dustin's thought lines are queued when the scene starts. Once
 * the base scene loop ends the scene, it runs the shared wrap-up, sends Dustin to the
 * EleventhDestination object and marks the toy ball as reached.
 */
using UnityEngine;

public class BallTutorialScene : Cutscene {

	public BallTutorialScene()
	{
		
	}

	
	public override void endScene ()
	{

		base.endScene ();
		d.travelTo (GameObject.Find ("EleventhDestination").transform.position);
		
		// Set after the base end steps and Dustin's travel order, so the ball's flag flips only
		// once the scene has finished or been skipped.
		GameObject.Find ("ToyBall").GetComponent<ToyBall>().ballReached = true;

	}

	public override void initializeScene(){
		

		base.initializeScene ();
		
		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		this.participants.Add (GameObject.Find ("Dustin").GetComponent<Dustin>());

		
		d.applyEffect (new ThoughtFloatingTextEvent ("Isn't that your favorite ball?", 3.0f, 0, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("All the fun we had playing...", 3.0f, 3.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("I wish I could throw it for you...", 3.0f, 6.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("but my incorporeal hands are useless.", 3.0f, 9.0f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("Let's press on.", 3.0f, 12.0f, dColor, true));
	}
	
	public override void ProcessScene(){
		
		base.ProcessScene ();
	}
}
