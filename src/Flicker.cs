/*
 * Animates a Light in Update with three sine waves on the game clock: its z position, intensity
 * and range each swing around the values read in Start by their own amplitude and speed, and phase
 * shifts all three in time.
 */
using UnityEngine;

public class Flicker : MonoBehaviour {

	private Light l;
	public float intensityRange = 1f;
	public float intensitySpeed = 1f;
	public float moveRange = 1f;
	public float moveSpeed = 1f;
	public float phase = 0f;
	private float startZDistance = -1;
	private float startIntensity = 1;
	private float startRange = 1;
	public float rangeRange = 1f;
	public float rangeSpeed = 1f;
	// Use this for initialization
	void Start () {
		l = GetComponent<Light>();
		startRange = l.range;
		startIntensity = l.intensity;
		startZDistance = transform.position.z;
	}
	
	// Update is called once per frame
	void Update () {
		moveLight(l, phase);
		changeIntensity(l, phase);
		changeRange(l, phase);
	}

	void changeRange(Light light, float phase) {
		float newRange = startRange;
		// Example: with startRange 5, rangeRange 1 and rangeSpeed 1, the range moves between 4 and
		// 6, one full cycle every 2π seconds.
		newRange += Mathf.Sin((Time.time + phase) * rangeSpeed) * rangeRange;
		light.range = newRange;
	}

	void moveLight(Light l, float phase) {
		float newZ = startZDistance;
		newZ += Mathf.Sin((Time.time + phase) * moveSpeed) * moveRange;
		l.transform.position = new Vector3(l.transform.position.x, l.transform.position.y, newZ);
	}

	void changeIntensity(Light l, float phase) {
		float newIntensity = startIntensity;
		newIntensity += Mathf.Sin((Time.time + phase) * intensitySpeed) * intensityRange;
		l.intensity = newIntensity;
	}
}
