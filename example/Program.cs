// The start: registers the levels with the engine stand-in, loads one, then plays it from typed
// commands, one a line: "KEYS FRAMES" (KeyCode names joined by '+', or '-' for none) or
// "click NAME". After each command it prints one status line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string level = args.FirstOrDefault(a => !a.StartsWith("--"));
		bool load = args.Contains("--load");
		// --load is the menu's "continue", which starts the House.
		if (level == null || !Levels.Names.Contains(level) || (load && level != "House"))
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- LEVEL [--load]\nLEVEL: " + string.Join(", ", Levels.Names) + "\n--load (the saved game) goes with House only");
			return 2;
		}
		Host.Reset();
		Levels.Register();
		if (!StartLevel(level, load)) return 1;
		Console.WriteLine(Status());
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			string error = Run(line);
			Console.WriteLine(error ?? Status());
		}
		return 0;
	}

	/// <summary>Loads the level, after the saved game when load is set; false if that cannot be read.</summary>
	public static bool StartLevel(string level, bool load)
	{
		if (load && !Load()) return false;
		Host.LoadScene(level);
		// The menu's object serves the House's start only; saveGame writes through one of its own.
		if (load) UnityEngine.Object.Destroy(GameObject.Find("LoadGameData"));
		return true;
	}

	/// <summary>As the game's menu does: a kept LoadGameData object that has read balthazar.s.</summary>
	public static bool Load()
	{
		var g = new GameObject("LoadGameData");
		var l = g.AddComponent<LoadGameData>();
		try { l.load(); }
		catch (Exception e) when (e is IOException || e is ArgumentException) { Console.Error.WriteLine("cannot load balthazar.s: " + e.Message); return false; }
		UnityEngine.Object.DontDestroyOnLoad(g);
		return true;
	}

	/// <summary>Runs one command; returns an error text or null.</summary>
	public static string Run(string line)
	{
		var p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (p[0] == "click")
		{
			var g = p.Length > 1 ? GameObject.Find(p[1]) : null;
			var b = g != null ? g.GetComponent<Button>() : null;
			if (b == null) return "no button " + (p.Length > 1 ? p[1] : "");
			if (!b.enabled) return "button " + p[1] + " is not shown";
			b.onClick.Invoke();
			return null;
		}
		if (p.Length != 2 || !int.TryParse(p[1], out int frames) || frames < 0) return "commands: KEYS FRAMES | click NAME";
		var keys = new System.Collections.Generic.List<KeyCode>();
		if (p[0] != "-")
			foreach (var k in p[0].Split('+'))
			{
				if (!Enum.TryParse(k, true, out KeyCode code)) return "unknown key " + k;
				keys.Add(code);
			}
		Host.SetKeys(keys.ToArray());
		for (int i = 0; i < frames && !Host.QuitRequested; i++) Host.RunFrames(1);
		return null;
	}

	static string V(Vector3 v) => $"({v.x:0.00},{v.y:0.00})";

	/// <summary>Time, scene, the player (Balthazar or SpaceBalthazar) and every shown UI text.</summary>
	public static string Status()
	{
		var s = new StringBuilder(FormattableString.Invariant($"t={Time.time:0.00} scene={SceneManager.GetActiveScene().name}"));
		var bg = GameObject.Find("Balthazar");
		var sg = GameObject.Find("SpaceBalthazar");
		Mob mob = null;
		if (bg != null && bg.GetComponent<BalthazarController>() is BalthazarController b && b != null)
		{
			mob = b;
			s.Append(FormattableString.Invariant($" pos={V(bg.transform.position)} vel={V(b.r != null ? b.r.velocity : Vector2.zero)} grounded={b.grounded} smarts={b.smarts:0.00}"));
			if (b.dead) s.Append(" dead");
			if (b.hanging) s.Append(" hanging");
			if (b.tickCount != 0) s.Append(" ticks=" + b.tickCount);
			if (b.holdingBall) s.Append(" ball");
			if (!b.mouthFree() && !b.holdingBall) s.Append(" stick");
		}
		else if (sg != null && sg.GetComponent<SpaceBalthazar>() is SpaceBalthazar sb && sb != null)
		{
			mob = sb;
			s.Append(FormattableString.Invariant($" pos={V(sg.transform.position)} vel={V(sg.GetComponent<Rigidbody2D>().velocity)} dead={sb.dead}"));
		}
		else s.Append(" (no player)");
		if (mob != null) s.Append(" effects=[" + string.Join(",", mob.activeEffects.Select(e => e.GetType().Name)) + "]");
		foreach (var g in Host.Objects)
		{
			if (!g.activeInHierarchy) continue;
			var t = g.GetComponent<Text>();
			if (t != null && t.enabled && !string.IsNullOrEmpty(t.text)) s.Append($" {g.name}: \"{t.text}\"");
		}
		return s.ToString();
	}
}
