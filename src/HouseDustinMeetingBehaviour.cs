using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trigger on Dustin that plays the house cutscenes one after another, each time the player rests
/// inside it.
/// </summary>
public class HouseDustinMeetingBehaviour : MonoBehaviour {

	BalthazarController b;
	Dustin d;
	public int whichScene;
	public List<Cutscene> scenes;
	public Cutscene activeScene;

	public bool scenePlaying;
	public void OnTriggerStay2D(Collider2D collision)
	{
		// No scene starts while Dustin floats on to his next destination.
		if(collision.gameObject.tag == "Player" && scenePlaying == false && d.travelling == false)
		{
			// Vertical speed near zero means the player is standing, not jumping through the
			// trigger.
			if(Mathf.Abs(collision.gameObject.GetComponent<Rigidbody2D>().velocity.y) <= 0.01f)
			{
				if(whichScene < scenes.Count)
				{
					scenePlaying = true;
					activeScene = scenes[whichScene];
					whichScene ++;
				}
			}
		}
	}

	// Use this for initialization
	void Start () {
		// In the order of Dustin's destinations.
		scenes = new List<Cutscene> ();
		scenes.Add(new IntroductoryScene());
		scenes.Add(new MovingPlatformsScene());
		scenes.Add(new FallingPlatformsScene());
		scenes.Add(new ToyRopeScene());
		scenes.Add(new ToyRopeDoubleJumpScene());
		scenes.Add(new ScareTutorialScene());
		scenes.Add(new ScareTimingTutorialScene());
		scenes.Add(new BedJumpingTutorialScene());
		scenes.Add(new HazardsTutorialScene());
		scenes.Add(new EnemyTutorialScene());
		scenes.Add(new BallTutorialScene());
		scenes.Add(new BossTutorialScene());
		scenes.Add(new FinalScene());

		b = GameObject.Find ("Balthazar").GetComponent<BalthazarController> ();
		d = GameObject.Find ("Dustin").GetComponent<Dustin> ();
	}

	// Update is called once per frame
	void Update () {
		if (scenePlaying && b.grounded && b.hanging == false) {
			if(activeScene.sceneEnded == false)
			{
				activeScene.ProcessScene();
			}
			else{
				scenePlaying = false;
			}
		}
	}
}
