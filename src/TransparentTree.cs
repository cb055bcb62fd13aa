/*
 * Fades a child named Top out when Balthazar enters the trigger and back in when he leaves, each
 * as an 11-step alpha coroutine. The transparent flag keeps repeated enters or exits from starting
 * a second fade.
 */
using UnityEngine;
using System.Collections;

public class TransparentTree : MonoBehaviour {

	public bool transparent = false;




	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	public void OnTriggerExit2D(Collider2D collision)
	{
		if(collision.gameObject.name == "Balthazar") {
			if(transparent == true) {
				foreach(Transform child in this.transform) {
					if(child.gameObject.name == "Top") {
						transparent = false;
						StartCoroutine(FadeIn(child.gameObject.GetComponent<SpriteRenderer>()));
					}
				}
			}
		}
	}
		
	public void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.gameObject.name == "Balthazar") {
			foreach(Transform child in this.transform) {
				if(child.gameObject.name == "Top") {
					if(transparent == false) {
						transparent = true;
						StartCoroutine(FadeOut(child.gameObject.GetComponent<SpriteRenderer>()));
					}
				}
			}
		}
	}

	IEnumerator FadeIn(SpriteRenderer rend) {
		// i runs from 0 to 10, so alpha goes 0, 0.1 and up to exactly 1; each 0.01 s wait lasts at
		// least one frame, so a fade takes about 11 frames.
		for(int i = 0; i <= 10; i++) { 
			rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, (i / 10f));
			yield return new WaitForSeconds(.01f);
		}
	}

	IEnumerator FadeOut(SpriteRenderer rend) {
		for(int i = 0; i <= 10; i++) { 
			rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 1 - (i / 10f));

			yield return new WaitForSeconds(.01f);
		}
	}


}
