/*
 * Holds the base hooks a level overrides; GameLoop calls onAwake, onStart and onUpdate. linkMobs
 * looks up GameLoop, Balthazar and the main camera, points the camera at the player and registers
 * the player as a Mob.
 */
using UnityEngine;

public class LevelSpecificScript : MonoBehaviour {
	
	public BalthazarController bc;
	public GameLoop gl;

	public virtual void onAwake() {
	}

	public virtual void onStart() {
	}

	public virtual void onUpdate() {
	
	}

	public virtual void linkMobs() {
		gl = GameObject.Find("GameLoop").GetComponent<GameLoop>();	
		bc = GameObject.Find("Balthazar").GetComponent<BalthazarController>();

		FollowPlayerCamera f = GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>();
		f.objectToFollow = bc.gameObject;
		gl.m.Add(bc);
	}

	public virtual void onRespawn() {
	}
}
