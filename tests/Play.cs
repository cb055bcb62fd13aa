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

	public static GameObject Find(string name) => GameObject.Find(name);

	public static BalthazarController B => GameObject.Find("Balthazar").GetComponent<BalthazarController>();

	public static GameLoop Loop => GameObject.Find("GameLoop").GetComponent<GameLoop>();
}
