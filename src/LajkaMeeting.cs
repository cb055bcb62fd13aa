/*
 * Plays cutscenes when the player touches the trigger. Each touch while none is playing starts the
 * next scene in the list, which Update runs frame by frame while the ship is alive.
 */
using UnityEngine;
using System.Collections.Generic;

public class LajkaMeeting : MonoBehaviour 
{
	public int whichScene = 0;
	public List<Cutscene> scenes;

	private SpaceBalthazar b;
	public Cutscene activeScene = null;
	public bool scenePlaying = false;

	public void OnTriggerStay2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "Player" && !scenePlaying) {
			scenePlaying = true;
			// With no scenes left, activeScene stays the already ended one, so the next Update
			// just clears scenePlaying.
			if (whichScene < scenes.Count) {
				activeScene = scenes [whichScene];
				whichScene++;
			}
		}
	}

	private void Start() {
		scenes = new List<Cutscene> ();
		scenes.Add (new LajkaMetScene ());
		b = GameObject.Find ("SpaceBalthazar").GetComponent<SpaceBalthazar> ();
	}
	private void Update() {
		
		// While the ship is dead the scene pauses rather than ends.
		if (scenePlaying && !b.dead) {
			if (!activeScene.sceneEnded) {
				activeScene.ProcessScene ();
			} else {
				scenePlaying = false;
			}
		}
	}
}
