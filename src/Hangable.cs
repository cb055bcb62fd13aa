/*
 * Empty overridable hooks for leaving a hold: jumping off either way, or falling off.
 */
using UnityEngine;

public class Hangable : Attraction {

	public virtual void jumpOffHorizontally (float moveDir){

	}

	public virtual void 	jumpOffVertically	(float moveDir){
		
	}

	public virtual void fallOff(){

	}
}
