/*
 * Adds itself to GameLoop's m list at Start.
 */
using UnityEngine;

public class Lajka : Mob
{
	public void Start () {
		var t = GameObject.Find ("GameLoop").GetComponent<GameLoop> ();
		t.m.Add(this);
	}
}
