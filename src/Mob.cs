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
		// Effects may apply new effects while ticking, so a copy is ticked; new ones start next frame.
		foreach(Effect e in activeEffects.ToArray()) {
			e.Tick();
		}
		activeEffects.RemoveAll(e => e.delete);
	}

	public virtual void die(float dir) {
	}
}
