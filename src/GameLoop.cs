/*
 * Runs the scene's main loop along with saving, loading and the quit menu. Awake sets the time
 * scale and current camera, restores a saved game when a LoadGameData object is present, and hands
 * off to the level's LevelSpecificScript. Start and Update forward to that script, and after it
 * every Mob in m gets processEffects each frame. Escape or joystick button 7 toggles a quit menu
 * that pauses time, and QuitGame saves before quitting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameLoop : MonoBehaviour {

	public Vector3 respawnlocation = new Vector3(0,0,0);
	public Checkpoint lastCheckPoint;
	public float groundLevel = 8f;
	public float leftBarrier = 3.17f;
	/// <summary>
	/// Mobs whose effects are processed each frame; LevelSpecificScript.linkMobs adds the player
	/// here.
	/// </summary>
	public List<Mob> m = new List<Mob>();
	public bool gameStarted = false;
	public float timescale = 1f;
	public Vector3 dustinLocation;
	public LevelSpecificScript ls;
	public int sceneNumber;
	public bool quitMenuEnabled = false;

	/// <summary>
	/// Set by loadScene; startNewScene needs loadScene to have run first.
	/// </summary>
	AsyncOperation a;

	internal void startNewScene()
	{
		a.allowSceneActivation = true;
	}
	
	private IEnumerator loadScene(string sceneName)
	{
		a = SceneManager.LoadSceneAsync(sceneName); 
		// The scene loads in the background but is not switched to until startNewScene sets this
		// back to true.
		a.allowSceneActivation = false; 
		
		yield return a;
	}

	void Awake() {
		Time.timeScale = timescale;
		Camera c = GameObject.Find("MainCamera").GetComponent<Camera>();
		Camera.SetupCurrent(c);

		if(GameObject.Find("LoadGameData") != null) {
			loadGame();

		}
		Cursor.visible = false;
		ls.onAwake();
	}

	public void loadGame() {

		LoadGameData l = GameObject.Find("LoadGameData").GetComponent<LoadGameData>();
		// The saved position becomes the respawn point as well as the player's position.
		respawnlocation = new Vector3(l.b.bposx, l.b.bposy, l.b.bposz);
		GameObject.Find("Balthazar").transform.position = new Vector3(l.b.bposx, l.b.bposy, l.b.bposz);
		GameObject.Find("Dustin").transform.position = new Vector3(l.b.dx, l.b.dy, l.b.dz);

		GameObject.Find("MeetingCollider").GetComponent<HouseDustinMeetingBehaviour>().whichScene = l.b.sceneNum;

		// Removes the boss along with the objects named BossFightInitializer and Door.
		if(l.b.bossDefeated) {
			Destroy(GameObject.Find("LinuxTheFatCat"));
			Destroy(GameObject.Find("BossFightInitializer"));
			Destroy(GameObject.Find("Door"));
		}
	}

	/// <summary>
	/// The mirror of loadGame: writes the respawn point, Dustin, the next house scene and the boss's
	/// defeat through a LoadGameData, the menu's one when it exists.
	/// </summary>
	public void saveGame() {
		GameObject g = GameObject.Find("LoadGameData");
		// Reuses the menu's LoadGameData so fields not set here, such as difficulty, are written
		// back unchanged; otherwise a temporary one is made and destroyed after writing.
		LoadGameData l = g != null ? g.GetComponent<LoadGameData>() : new GameObject("LoadGameData").AddComponent<LoadGameData>();
		// The last checkpoint is saved in preference to respawnlocation, so a reload starts from
		// that checkpoint.
		Vector3 p = lastCheckPoint != null ? lastCheckPoint.transform.position : respawnlocation;
		l.b.bposx = p.x;
		l.b.bposy = p.y;
		l.b.bposz = p.z;
		GameObject dustin = GameObject.Find("Dustin");
		if(dustin != null) {
			Vector3 d = dustin.transform.position;
			l.b.dx = d.x;
			l.b.dy = d.y;
			l.b.dz = d.z;
			l.b.sceneNum = GameObject.Find("MeetingCollider").GetComponent<HouseDustinMeetingBehaviour>().whichScene;
		}
		// The boss is missing only when loadGame removed it as defeated or in a later level.
		GameObject boss = GameObject.Find("LinuxTheFatCat");
		l.b.bossDefeated = boss == null || boss.GetComponent<CatBoss>().defeated;
		l.save();
		if(g == null) {
			Destroy(l.gameObject);
		}
	}

	public void QuitGame() {
		saveGame();
		Application.Quit();
	}

	public void ExitQuitMenu() {
		GameObject.Find("QuitYes").GetComponent<Image>().enabled = false;
		GameObject.Find("QuitYes").GetComponent<Button>().enabled = false;
		GameObject.Find("QuitNo").GetComponent<Image>().enabled = false;
		GameObject.Find("QuitNo").GetComponent<Button>().enabled = false;
		GameObject.Find("QuitText").GetComponent<Text>().enabled = false;
		// Restores the configured timescale rather than 1.
		Time.timeScale = timescale;
		quitMenuEnabled = false;
		Cursor.visible = false;
		
	}

	internal void enableQuitMenu()
	{
		// Calling this while the menu is open closes it, so one key both opens and closes the
		// menu.
		if(quitMenuEnabled == false) {
			Cursor.visible = true;
			GameObject.Find("QuitYes").GetComponent<Image>().enabled = true;
			GameObject.Find("QuitYes").GetComponent<Button>().enabled = true;
			GameObject.Find("QuitNo").GetComponent<Image>().enabled = true;
			GameObject.Find("QuitNo").GetComponent<Button>().enabled = true;
			GameObject.Find("QuitText").GetComponent<Text>().enabled = true;
			Time.timeScale = 0f;
			quitMenuEnabled = true;
		}
		else {
			ExitQuitMenu();
		}
	}


	// Use this for initialization
	void Start () {
		ls.onStart();

		Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	void Update () {
		ls.onUpdate();
		processEffects();
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button7)) {
			enableQuitMenu();
		}
	}

	void processEffects() {
		foreach(Mob mob in m) {
			mob.processEffects();
		}
	}

	/// <summary>
	/// Keeps the camera no lower than groundLevel and no further left than leftBarrier, both read
	/// from the object named GameLoop; a camera at y 5 with groundLevel 8 is moved to y 8.
	/// </summary>
	internal void putCameraAboveGround(Camera c)
	{
		if(c.transform.position.y < GameObject.Find("GameLoop").GetComponent<GameLoop>().groundLevel) {
			c.transform.position = new Vector3(c.transform.position.x, GameObject.Find("GameLoop").GetComponent<GameLoop>().groundLevel, c.transform.position.z);
		}

		if(c.transform.position.x < GameObject.Find("GameLoop").GetComponent<GameLoop>().leftBarrier) {
			c.transform.position = new Vector3(GameObject.Find("GameLoop").GetComponent<GameLoop>().leftBarrier, c.transform.position.y, c.transform.position.z);
		}
	}
}
