/*
 * Base class for timed effects driven by Tick. The first Tick calls onApply. Each Tick then counts
 * duration down by the frame time unless it is FOREVER, adds to elapsed, calls onDuration while
 * time is left, and calls onEnd and sets delete once duration drops below zero.
 */
using UnityEngine;
using CalleTix;

public class Effect : Attributable
{
	public float duration =  Effect.FOREVER;
	public float startDuration = Effect.FOREVER;
	public bool start = false;

	public Mob m;
	public bool delete = false;

	public bool forever = false;
	public float elapsed = 0;
	public string description = "effect";
	public int type;

	public static float FOREVER = -666f;
	public static int CriticalEffect;
	public Effect () {

	}

	/// <summary>
	/// Assigning duration directly leaves startDuration at FOREVER, so ratios against it only work
	/// after setDuration.
	/// </summary>
	public void setDuration(float d){
		duration = d;
		startDuration = d;
	}
	
	/// <summary>
	/// Returns true once alpha is above 0.99, and steps alpha up by speed until then.
	/// </summary>
	public bool FadeIn(SpriteRenderer rend, float speed = 0.01f)
	{
		if (rend.color.a > 0.99f) {
			return true;
		}
		else {
			rend.color += new Color(0, 0,0, speed);
			return false;
		}
	}
	
	public bool FadeOut(SpriteRenderer rend, float speed = 0.01f)
	{
		if (rend.color.a < 0.01f) {
			return true;
		}
		else {
			rend.color += new Color(0, 0,0, -speed);
			return false;
		}
	}
	public void Tick () 
	{
		if (start == false) {
			onApply ();
			start = true;


		}

		if (duration != FOREVER) {

			duration = duration - Time.deltaTime;
		}

		elapsed = elapsed + Time.deltaTime;
		if (duration > 0 || duration == FOREVER) {

			onDuration ();
		}


		
		// At exactly 0, neither onDuration nor onEnd runs that frame; the effect ends the next
		// frame.
		if (duration < 0 && duration != FOREVER) {
			onEnd ();
			delete = true;
		}
	}
	public virtual void onApply () {

	}
	public virtual void onDuration () {

	}
	public virtual void onEnd () {
	}
	public virtual string getID() {
		return "GenericEffect";
	}

	/// <summary>
	/// Marks the effect for removal without calling onEnd.
	/// </summary>
	internal void cancelEffect ()
	{
		duration = -1;
		delete = true;
	}
}
