/*
 * Plays the cat boss defeat in slow motion. It kills the remaining boss cats and flings the boss
 * off. When it ends it restores normal play, music and UI.
 */
using UnityEngine;

public class CatBossDefeatedEffect : Effect
{
	private Rigidbody2D r;
	public CatBossDefeatedEffect ()
	{
	}
	public override void onApply()
	{
		// The constructor leaves duration at FOREVER. It is set here because Tick calls onApply
		// before its first countdown, which gives a two-second run.
		duration = 2;
		m.GetComponent<CatBoss> ().defeated = true;
		m.applyEffect (new CameraShakeEffect (2f, 0.3f, 0f));
		GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ().resetConstrains ();
		GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ().objectToFollow = GameObject.Find ("LinuxTheFatCat");
		// Time.deltaTime is scaled, so the two game seconds last about 2 / 0.3 ≈ 6.7 real seconds.
		Time.timeScale = 0.3f;
		GameObject.Find ("Balthazar").GetComponent<BalthazarController> ().frozen = true;
		GameObject.Find ("Balthazar").GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
		foreach (Transform child in GameObject.Find("BossCats").transform)
		{
			if (child.GetComponent<Enemy>() != null)
			{

				// -1 is passed as the death direction to each Enemy child of BossCats, and
				// children without Enemy are skipped.
				child.GetComponent<Enemy> ().die (-1);
			}
		}
		base.onApply();


		r = m.GetComponent<Rigidbody2D> ();
		// Turning the collider into a trigger lets the boss fall through the floor while flying
		// off at (7, 3).
		m.GetComponent<BoxCollider2D>().isTrigger = true;
		r.velocity = new Vector2(7, 3);
		m.a.Play ("Dead");


	}
	public override void onEnd(){

		base.onEnd();
		GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ().objectToFollow = GameObject.Find ("Balthazar");
		// Normal speed comes from GameLoop's timescale field, not from a fixed 1.
		Time.timeScale = GameObject.Find ("GameLoop").GetComponent<GameLoop> ().timescale;
		GameObject.Find ("Balthazar").GetComponent<BalthazarController> ().frozen = false;
		GameObject.Find ("Door").GetComponent<BoxCollider2D> ().enabled = false;
		GameObject.Find ("BossFightMusic").GetComponent<AudioFadeScript> ().fadeOut = true;
		GameObject.Find ("MusicManager").GetComponent<AudioFadeScript> ().fadeIn = true;
		GameObject.Find ("LifeBox").GetComponent<SpriteRenderer> ().enabled = false;
		GameObject.Find ("LifeHeart1").GetComponent<SpriteRenderer> ().enabled = false;
		GameObject.Find ("LifeHeart2").GetComponent<SpriteRenderer> ().enabled = false;
		GameObject.Find ("LifeHeart3").GetComponent<SpriteRenderer> ().enabled = false;
		GameObject.Find ("BossLabel").GetComponent<UnityEngine.UI.Text> ().enabled = false;
		GameObject.Find ("CatArrow").GetComponent<SpriteRenderer> ().enabled = false;
		GameObject.Find ("Balthazar").GetComponent<BalthazarController> ().fightingBoss = false;



		// Clears vibration on all four controller slots.
		XInputDotNetPure.GamePad.SetVibration(XInputDotNetPure.PlayerIndex.One, 0, 0.0f);
		XInputDotNetPure.GamePad.SetVibration(XInputDotNetPure.PlayerIndex.Two, 0, 0.0f);
		XInputDotNetPure.GamePad.SetVibration(XInputDotNetPure.PlayerIndex.Three, 0, 0.0f);
		XInputDotNetPure.GamePad.SetVibration(XInputDotNetPure.PlayerIndex.Four, 0, 0.0f);

	}
	public override void onDuration(){
		base.onDuration ();
	}

}
