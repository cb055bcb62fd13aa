using UnityEngine;

/// <summary>
/// Kills Balthazar on touch, knocking him away from the hazard.
/// </summary>
public class Hazard : MonoBehaviour {

	public virtual void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.name == "Balthazar") {
			collision.gameObject.GetComponent<BalthazarController>().die(Mathf.Sign(collision.gameObject.transform.position.x - transform.position.x));
		}
	}
}
