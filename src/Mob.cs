using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A character that carries effects; GameLoop ticks the effects of every registered mob each frame.
/// </summary>
public class Mob : MonoBehaviour {

	public List<Effect> activeEffects = new List<Effect>();
	public bool frozen;
	public Animator a;

	public void applyEffect(Effect e) {
		e.m = this;
		activeEffects.Add(e);
	}

	public void processEffects() {
		// Last to first, so effects applied while ticking start next frame, and a line of a
		// cutscene is not dropped for a box that an earlier line has just opened.
		for(int i = activeEffects.Count - 1; i >= 0; i--) {
			if(i < activeEffects.Count) {
				Effect e = activeEffects[i];
				// A cancelled effect is dropped without another tick, so it skips its onEnd.
				if(!e.delete) {
					e.Tick();
				}
				if(e.delete) {
					activeEffects.Remove(e);
				}
			}
		}
	}

	public virtual void die(float dir) {
	}
}
