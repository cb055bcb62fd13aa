/*
 * Registers Balthazar and Dustin with the GameLoop on start. Each frame until the game starts, it
 * lowers the white backdrop's alpha and raises the music volume by 0.01.
 */
using UnityEngine;

public class HouseSpecificScript : LevelSpecificScript
{
	public bool gameStarted = false;
	public override void onStart ()
	{
        
        GameLoop gl =  GameObject.Find("GameLoop").GetComponent<GameLoop>();
		gl.m.Add(GameObject.Find("Balthazar").GetComponent<BalthazarController>());
		gl.m.Add(GameObject.Find("Dustin").GetComponent<Dustin>());
	}
	
	public override void onUpdate ()
	{
		if(!gameStarted){
			GameObject.Find("WhiteBG").GetComponent<SpriteRenderer>().color -= new Color(0f,0f,0f,0.01f);
			GameObject.Find("MusicManager").GetComponent<AudioSource>().volume += 0.01f;
			// Starting from alpha 1 and volume 0, both reach their limits after about 100 frames;
			// gameStarted then stops the fade.
			if(GameObject.Find("WhiteBG").GetComponent<SpriteRenderer>().color.a <= 0f &&GameObject.Find("MusicManager").GetComponent<AudioSource>().volume >= 1f){
				gameStarted = true;
			}
		}
	}
}
