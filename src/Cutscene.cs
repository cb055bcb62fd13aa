using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for scripted dialogue: freezes the player, frames participants with the camera, and ends
/// when all their effects finish or Space is held.
/// </summary>
public class Cutscene
{
	//Balthazar and Dustin
	public Color dColor = Color.white;

	public Cutscene ()
	{
		this.participants = new List<Mob>();

	}



	public List<Mob> participants;
	public bool sceneEnded;
	public bool sceneInitialized;

	public float skipScene;

	public Dustin d;
	public BalthazarController b;

	//use this to keep track of what is happening in any given scene.


	public virtual void ProcessScene(){

		// The first call only sets up; ending is checked from the second call.
		if (!sceneInitialized) {
			initializeScene ();
			sceneInitialized =true;
		} else {
			// Starts true and stays so only if no participant has effects left.
			sceneEnded = true;

			if(Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Joystick1Button0))
			   {
				// Grows 0.1 per frame held, so skipping needs more than 20 frames of held input.
				skipScene += 0.1f;
			   }

			//check active effects list in each participant, as soon as all participants stop their activity, the scene should end.
			foreach(Mob m in participants)
			{
				if(m.activeEffects.Count != 0)
				{
					sceneEnded = false;
				}
			}

			if(skipScene > 2.0f)
			{
				GameObject.Find("GeneralSounds").GetComponent<AudioSource>().Stop();

				foreach(Mob m in participants)
				{
					// onEnd is called on each effect before clearing so cut-off effects still run
					// their ending.
					foreach(Effect e in m.activeEffects)
					{
						e.onEnd();
					}

					m.activeEffects.Clear();
				}


				sceneEnded =true;
			}
		}

		if (!sceneEnded) {
			zoomCameraOnParticipants ();
		} else {

			// endScene is called on every later ProcessScene call once the scene has ended.
			endScene();
		}
	}

	public virtual void endScene()
	{

		GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ().enabled = true;
		// The freeze keeps the player still for one more second after the scene.
		b.applyEffect (new FreezeEffect (1.0f, false));

		sceneEnded = true;

	}

	public virtual void initializeScene(){

		//find participants

		b= GameObject.Find("Balthazar").GetComponent<BalthazarController>();
		// Scenes without Dustin leave d null, so only their subclasses can use it.
		if (GameObject.Find("Dustin") != null) {
			d = GameObject.Find ("Dustin").GetComponent<Dustin> ();
		}

		//freeze camera.
		GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ().enabled = false;

		b.frozen = true;
		// Horizontal speed is cleared but vertical kept so a falling player keeps falling.
		b.r.velocity = new Vector2 (0, b.r.velocity.y);


	}

	public virtual void zoomCameraOnParticipants(){

		// Transform the average of their positions and put it into the middle of the camera view.
		Vector3 newCameraPosition = new Vector3 (0, 0, 0);
		foreach (Mob m in participants) {

			newCameraPosition += m.transform.position;

		}

		// Average of positions; with no participants this divides by zero.
		newCameraPosition *= 1.0f/participants.Count;

		// Pulls the camera back to -8 in z so the 2D scene stays in view.
		newCameraPosition.z = -8;

		//zoom
		Camera mainCamera = GameObject.Find ("MainCamera").GetComponent<Camera> ();
		// Moves at most 0.1 units per frame for a gradual pan.
		mainCamera.transform.position = Vector3.MoveTowards (mainCamera.transform.position, newCameraPosition, 0.1f);

		GameObject.Find ("GameLoop").GetComponent<GameLoop> ().putCameraAboveGround (mainCamera);


	}

}
