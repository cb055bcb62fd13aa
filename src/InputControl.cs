/*
 * At start, sets controllerUsed when any joystick name is reported, and keeps the object alive
 * across scene loads; keyboardUsed starts true either way.
 */
using UnityEngine;
using System.Collections.Generic;


public class InputControl : MonoBehaviour {

	public bool keyboardUsed = true;
	public bool controllerUsed = false;

	public List<KeyCode> keyBoardInputs;
	public List<KeyCode> controllerInputs;

	// Use this for initialization
	void Start () {
		if(Input.GetJoystickNames().Length > 0) {
			controllerUsed = true;
		}
		else {
			keyboardUsed = true;
		}

		DontDestroyOnLoad(gameObject);
	}
}
