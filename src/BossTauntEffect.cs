/*
 * Plays a six-second introduction of the cat boss. It plays a sound, points the camera at the cat,
 * freezes the player and shows two name labels. Each frame the labels slide toward x = 0, with the
 * under-label starting after one second. The first time the under-label comes within x < 30, it
 * starts a camera shake and the cat's ScareAndShake once. On end the camera returns to the player,
 * the player is unfrozen, the labels are hidden and the cat's fight is marked initialized.
 */
using UnityEngine;
using XInputDotNetPure;

class BossTauntEffect : Effect
{
	BalthazarController b;
	bool shakeApplied = false;
	public BossTauntEffect (BalthazarController ba)
	{
		duration = 6;
		b = ba;
	}
	public override void onApply()
	{
		base.onApply();
		GameObject.Find ("GeneralSounds").GetComponent < AudioSource > ().clip = Resources.Load<AudioClip> ("Sounds/MonsterName");
		GameObject.Find ("GeneralSounds").GetComponent < AudioSource> ().Play();

		GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ().objectToFollow = GameObject.Find ("LinuxTheFatCat");
		b.frozen = true;
		b.r.velocity = new Vector2(0, 0);
		GameObject.Find ("LinuxLabel").GetComponent<SpriteRenderer> ().enabled = true;
		GameObject.Find ("LinuxUnderLabel").GetComponent<SpriteRenderer> ().enabled = true;
	}
	public override void onEnd(){
		base.onApply();
		GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ().objectToFollow = b.gameObject;
		b.frozen = false;
		GameObject.Find ("LinuxTheFatCat").GetComponent<CatBoss> ().fightInitialized = true;
		GameObject.Find ("LinuxLabel").GetComponent<SpriteRenderer> ().enabled = false;
		GameObject.Find ("LinuxUnderLabel").GetComponent<SpriteRenderer> ().enabled = false;


	}
	public override void onDuration(){
		base.onDuration ();
		// MoveTowards moves up to 30 units per call while keeping y, so the slide speed is set per
		// frame, not per second.
		GameObject.Find ("LinuxLabel").transform.localPosition = Vector3.MoveTowards(
			GameObject.Find ("LinuxLabel").transform.localPosition,new Vector3(0, GameObject.Find ("LinuxLabel").transform.localPosition.y, 0), 30);
		if (elapsed > 1) {
			GameObject.Find ("LinuxUnderLabel").transform.localPosition = Vector3.MoveTowards(
				GameObject.Find ("LinuxUnderLabel").transform.localPosition,new Vector3(0, GameObject.Find ("LinuxUnderLabel").transform.localPosition.y, 0), 30);
		}
		// shakeApplied makes this run only once, even though the label stays under 30 on later
		// frames.
		if (GameObject.Find ("LinuxUnderLabel").transform.localPosition.x < 30 && !shakeApplied) {
			// The shake lasts 1 s and starts after a 1.5 s delay, so it ends 2.5 s later.
			b.applyEffect (new CameraShakeEffect (1f, 0.03f, 1.5f));
			shakeApplied = true;
			GameObject.Find ("LinuxTheFatCat").GetComponent<CatBoss> ().ScareAndShake ();
		}
	}
}
