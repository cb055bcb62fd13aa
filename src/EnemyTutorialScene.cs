/*
 * Queues three short thought lines for Dustin at scene start and sends him to the TenthDestination
 * object once the scene ends or is skipped.
 */
using UnityEngine;

public class EnemyTutorialScene : Cutscene {

	public EnemyTutorialScene()
	{
		
	}

	
	public override void endScene ()
	{
		base.endScene ();
		d.travelTo (GameObject.Find ("TenthDestination").transform.position);
	}

	public override void initializeScene(){
		
		base.initializeScene ();
		
		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		this.participants.Add (GameObject.Find ("Dustin").GetComponent<Dustin>());
		
		// Each call's third number equals the previous call's third plus its second: 0 + 1.5 =
		// 1.5, then 1.5 + 2.0 = 3.5.
		d.applyEffect (new ThoughtFloatingTextEvent ("Looks like we got company. ", 1.5f, 0, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("I saw some cats ahead.", 2.0f, 1.5f, dColor, true));
		d.applyEffect (new ThoughtFloatingTextEvent ("There's something wrong with them, be careful boy.", 3.0f, 3.5f, dColor, true));

	}
	
	public override void ProcessScene(){
		
		base.ProcessScene ();
	}
}
