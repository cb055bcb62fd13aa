using UnityEngine;

/// <summary>
/// Character met in the stag scene; it exists to take part in cutscenes and take effects.
/// </summary>
public class Stag : Mob {



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	internal void metBalthazar ()
	{
	}
}
