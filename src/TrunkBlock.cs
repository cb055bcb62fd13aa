using UnityEngine;

/// <summary>
/// Empty component that adds no behaviour beyond being attached.
/// </summary>
public class TrunkBlock : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
