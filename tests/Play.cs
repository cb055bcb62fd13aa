using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a level from the start's own scenes and prefabs and plays it through the frame loop.
/// </summary>
static class Play
{
	public static void Start(string level)
	{
		Host.Reset();
		Levels.Register();
		Host.LoadScene(level);
		Host.SetKeys();
		Host.RunFrames(1);
	}

	/// <summary>Holds the keys (none when empty) for that many frames, 60 a second.</summary>
	public static void Hold(int frames, params KeyCode[] keys)
	{
		Host.SetKeys(keys);
		Host.RunFrames(frames);
	}

	/// <summary>Holds the keys for that many frames; returns what the frames wrote to the console.</summary>
	public static string HoldLogged(int frames, params KeyCode[] keys)
	{
		var log = new System.IO.StringWriter();
		var stdout = System.Console.Out;
		System.Console.SetOut(log);
		try { Hold(frames, keys); }
		finally { System.Console.SetOut(stdout); }
		return log.ToString();
	}

	public static GameObject Find(string name) => GameObject.Find(name);

	/// <summary>Puts Balthazar there, standing on the floor unless a y is given.</summary>
	public static void Put(float x, float y = Levels.Stand) => B.transform.position = new Vector3(x, y, 0);

	public static bool Shown(string name) => Find(name).GetComponent<SpriteRenderer>().enabled;

	public static FollowPlayerCamera Cam => Find("MainCamera").GetComponent<FollowPlayerCamera>();

	/// <summary>Plays frame by frame until the condition holds (at most max frames); false if it never did.</summary>
	public static bool Until(System.Func<bool> cond, int max, params KeyCode[] keys)
	{
		for (int i = 0; i < max && !cond(); i++) Hold(1, keys);
		return cond();
	}

	public static BalthazarController B => GameObject.Find("Balthazar").GetComponent<BalthazarController>();

	public static GameLoop Loop => GameObject.Find("GameLoop").GetComponent<GameLoop>();
}
