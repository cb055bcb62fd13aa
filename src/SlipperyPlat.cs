using UnityEngine;

/// <summary>
/// Has no behaviour of its own; other code can only test for its presence.
/// </summary>
public class SlipperyPlat : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
