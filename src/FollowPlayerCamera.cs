using UnityEngine;

/// <summary>
/// On MainCamera: follows objectToFollow smoothly (at once when instant), within the constrain
/// bounds and above the ground level of the GameLoop.
/// </summary>
public class FollowPlayerCamera : MonoBehaviour {

	public GameObject objectToFollow;
	public bool instant;
	public float smoothing = 5f;
	public float constrainXmin = -100000f;
	public float constrainXmax = 100000f;
	public float constrainYmin = -100000f;
	public float constrainYmax = 100000f;
	float[] startConstrains;
	float startZ;
	float shakeSeverity;

	// Use this for initialization
	void Start () {
		startConstrains = new float[] { constrainXmin, constrainXmax, constrainYmin, constrainYmax };
		startZ = transform.position.z;
	}

	// Update is called once per frame
	void Update () {
		if(objectToFollow == null) {
			return;
		}
		transform.position = instant ? target() : Vector3.Lerp(transform.position, target(), Mathf.Min(1f, smoothing * Time.deltaTime));
		keepAboveGround();
		if(shakeSeverity > 0) {
			transform.position += new Vector3(Random.Range(-shakeSeverity, shakeSeverity), Random.Range(-shakeSeverity, shakeSeverity), 0);
		}
	}

	/// <summary>
	/// The followed object's position, clamped to the bounds, at the z the camera started at, so a
	/// cutscene's zoom is undone.
	/// </summary>
	Vector3 target() {
		Vector3 p = objectToFollow.transform.position;
		return new Vector3(Mathf.Clamp(p.x, constrainXmin, constrainXmax), Mathf.Clamp(p.y, constrainYmin, constrainYmax), startZ);
	}

	void keepAboveGround() {
		GameObject.Find("GameLoop").GetComponent<GameLoop>().putCameraAboveGround(GetComponent<Camera>());
	}

	public void teleport() {
		transform.position = target();
		keepAboveGround();
	}

	public void resetConstrains() {
		constrainXmin = startConstrains[0];
		constrainXmax = startConstrains[1];
		constrainYmin = startConstrains[2];
		constrainYmax = startConstrains[3];
	}

	public void shakeIt(float severity) {
		shakeSeverity = severity;
	}

	public void stopShaking() {
		shakeSeverity = 0;
	}

	/// <summary>
	/// Height of the view at the given distance from the camera.
	/// </summary>
	public float calculateFrustrumHeight(float distance) {
		return 2f * distance * Mathf.Tan(GetComponent<Camera>().fieldOfView * 0.5f * Mathf.Deg2Rad);
	}
}
