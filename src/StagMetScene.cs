/*
 * Scripts the conversation between Balthazar and the stag. Both are set as participants, their
 * alternating lines are queued at scene start, and the end adds nothing to the base wrap-up.
 */
using UnityEngine;

public class StagMetScene : Cutscene {

	//Stag
	public Stag s;
	/// <summary>
	/// Text colour for the stag, while Balthazar's lines here use the inherited dColor.
	/// </summary>
	public Color sColor = new Color(0.8f, 1.0f, 0.4f);

	public StagMetScene()
	{
		
	}

	
	public override void endScene ()
	{
		base.endScene ();
		
		

		
	}

	public override void initializeScene(){
		// Runs first so b is set for Balthazar's lines below. The base also looks up Dustin, but d
		// goes unused here and is only set if that object exists.
		base.initializeScene ();

		s = GameObject.Find ("Stag").GetComponent<Stag>();
		this.participants.Add (GameObject.Find ("Balthazar").GetComponent<BalthazarController>());
		// The participants are Balthazar and the stag rather than Dustin, so the camera centres
		// between those two and the scene waits on their effects.
		this.participants.Add (GameObject.Find ("Stag").GetComponent<Stag>());

		s.applyEffect (new ThoughtFloatingTextEvent ("You look distressed. Are you lost?", 3.0f, 0, sColor, true));
		b.applyEffect (new ThoughtFloatingTextEvent ("I lost my friend. Have you seen him? A human?", 3.0f, 3.0f,dColor, true));
		s.applyEffect (new ThoughtFloatingTextEvent ("No. Not lately.", 2.0f, 6.0f, sColor, true));
		b.applyEffect (new ThoughtFloatingTextEvent ("He is in danger. I don't know what to do.", 3.0f, 8f, dColor, true));
		s.applyEffect (new ThoughtFloatingTextEvent ("Hmmmm.", 1.0f, 11f, sColor, true));
		s.applyEffect (new ThoughtFloatingTextEvent ("Your kind has a keen sense of smell has it not?", 3.0f, 12f, sColor, true));
		s.applyEffect (new ThoughtFloatingTextEvent ("The coin lost in the river is found in the river.", 3.0f, 15.0f, sColor, true));
		b.applyEffect (new ThoughtFloatingTextEvent ("I would need something with his scent... ", 3.0f, 18f, dColor, true));
		s.applyEffect (new ThoughtFloatingTextEvent ("I believe your friend has misplaced a flying disc here once...", 3.0f, 21f, sColor, true));
		s.applyEffect (new ThoughtFloatingTextEvent ("Look to the stars. Use the magic glass.", 3.0f, 24f, sColor, true));
		s.applyEffect (new ThoughtFloatingTextEvent ("Good luck Balthazar!", 2.0f, 27f, sColor, true));

	}

	public override void ProcessScene(){

		base.ProcessScene ();
	}



}
