using UnityEngine;

public class RotateDecoration : MonoBehaviour {

	public float rotateXSpeed;
	public float rotateYSpeed;
	public float rotateZSpeed;
	public Vector3 originalRotation = new Vector3(0, 0, 0);


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Rotation is applied per physics step, so the speeds are degrees per fixed step, not per
		// second.
		transform.rotation *= Quaternion.Euler(rotateXSpeed, rotateYSpeed, rotateZSpeed);
	}
}
