/*
 * Starts loading a named scene through GameLoop when applied. It fades the white screen in each
 * frame and asks GameLoop to start the new scene on end.
 */
using UnityEngine;

public class ChangeSceneEffect : Effect {

	private string sceneName;

	public ChangeSceneEffect (string sceneName, float duration)
	{
		this.duration = duration;
		this.sceneName = sceneName;
	}
	public override void onApply ()
	{
		base.onApply ();
		GameObject.Find ("GameLoop").GetComponent<GameLoop> ().StartCoroutine ("loadScene", sceneName);

	}
	public override void onDuration ()
	{
		base.onDuration ();
		// Adds 0.01 alpha per frame, so the screen is opaque after about 100 frames.
		GameObject.Find ("WhiteBG").GetComponent<SpriteRenderer> ().color += new Color (0, 0, 0, 0.01f);
	}
	public override void onEnd ()
	{
		base.onEnd ();
		GameObject.Find ("GameLoop").GetComponent<GameLoop> ().startNewScene ();

	}

}
