/*
 * Starts the stag conversation when the player stays on this trigger without vertical movement. It
 * then steps the active cutscene each frame while Balthazar is grounded and not hanging, until the
 * scene reports it has ended.
 */
using UnityEngine;
using System.Collections.Generic;
public class StagMeetingCollider : MonoBehaviour {

	Stag s;

	BalthazarController b;
	public int whichScene;
	public List<Cutscene> scenes;
	public Cutscene activeScene;

	public bool scenePlaying;
	public void OnTriggerStay2D(Collider2D collision)
	{
		if(collision.gameObject.tag == "Player" && scenePlaying == false)
		{
			// The scene starts only when vertical speed is at most 0.01, so passing through
			// mid-jump does not trigger it.
			if(Mathf.Abs(collision.gameObject.GetComponent<Rigidbody2D>().velocity.y) <= 0.01f)
			{
				//trigger scene here
				//first encounter
				s.metBalthazar();
				scenePlaying = true;

				// With one scene listed, later triggers keep the already-ended StagMetScene
				// active, so Update just clears scenePlaying again.
				if(whichScene < scenes.Count)
				{
					activeScene = scenes[whichScene];
					whichScene ++;
				}

			}
		}
	
	}

	// Use this for initialization
	void Start () {

		s = GameObject.Find ("Stag").GetComponent<Stag> ();
		scenes = new List<Cutscene> ();
		scenes.Add(new StagMetScene());

		b = GameObject.Find ("Balthazar").GetComponent<BalthazarController> ();
	
	}
	
	// Update is called once per frame
	void Update () {
	
		//process scenes
		if (scenePlaying && b.grounded && b.hanging == false) {

			if(activeScene.sceneEnded == false)
			{
				activeScene.ProcessScene();
			}
			else{
				scenePlaying =false;

			}

		}
	}
}
