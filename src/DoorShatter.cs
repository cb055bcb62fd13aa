/*
 * Setting shatter launches each child Rigidbody2D once, turning on gravity and giving it
 * shatterDir plus random jitter. From then on, every frame turns each child by a random 0 to 4
 * degrees.
 */
using UnityEngine;

public class DoorShatter : MonoBehaviour {

	public bool shatter;

	bool shattered;

	public Vector3 shatterDir = new Vector3(10,3,0);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (shatter) {
			shattered = true;
			foreach(Transform thisChild in transform){
				Rigidbody2D cRigi = thisChild.gameObject.GetComponent<Rigidbody2D>();
				cRigi.gravityScale = 1;
				cRigi.velocity = shatterDir + new Vector3(Random.Range(-0.2f,0.2f),Random.Range(-0.2f,5f),0);
			}
			shatter = false;
		}
		if (shattered) {
			foreach (Transform thisChild in transform) {
				thisChild.Rotate(new Vector3(0, 0, Random.Range(0f,4f)));
			}
		}
	}
}
