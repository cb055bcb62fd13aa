// The host's part of the Unity editor: the eight scenes, the six prefabs, the layer collision
// pairs and the animator tables, in their plainest form. Every level stands on a floor of "Ground"
// boxes whose top is y = 0, so Balthazar (0.8 x 0.6 box) stands with his centre at y = 0.3.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds every scene and prefab in code. Register hands Host one builder per scene name or prefab
/// path. Each builder creates named GameObjects with colliders, bodies, blank sprites and level
/// scripts, and places them at the coordinates kept in the nested position classes below.
/// </summary>
public static class Levels
{
	/// <summary>
	/// The same strings are passed literally to Host.RegisterScene in Register, so this list and
	/// those calls must be kept equal by hand.
	/// </summary>
	public static readonly string[] Names = { "House", "ArrivalMeadow", "DangerousWoods", "TheStickTomb", "SequoiaOfDreams", "TreeTrunkRush", "SpaceShipThicket", "AsteroidBork" };
	/// <summary>
	/// Half of his 0.6-high box above the floor top at 0. Every PassageTo trigger and most respawn
	/// points take it as their y.
	/// </summary>
	public const float Stand = 0.3f; // Balthazar's centre y when standing on the floor

	/// <summary>Where things are (x on the floor unless a y is given), so tests know where to walk.</summary>
	public static class House
	{
		/// <summary>
		/// Every value must lie on the House floor, which BuildHouse lays from x -3 to 400.
		/// Anything placed outside that span has no ground under it.
		/// </summary>
		public const float Start = 0, Dustin = 2.5f, Hydrant1 = 6, MovingPlatform = 20, FallingTable = 40, DisappearingPlatform = 46, Rope1 = 60, Rope2 = 80,
			Vacuum = 100, Bed = 140, Chocolate = 160, Cat = 180, CatWallL = 176, CatWallR = 184, Ball = 192, BallHidingPlace = 196,
			HelpZone = 202, TutorialArea = 206, Hydrant2 = 220, BossBallHidingPlace = 347, BossHydrant = 349, BossInitializer = 351, Boss = 360, Door = 367, Fridge = 378;
		/// <summary>
		/// The platforms' 0.2-thick boxes centred at y 1 span y 0.9 to 1.1, above Balthazar's
		/// 0.6-high box. A rope hangs 2.8 below its pivot, so its lower end is at y 1.2.
		/// </summary>
		public const float PlatformY = 1f, RopePivotY = 4f;
		/// <summary>Dustin's twelve destinations (x; all at y 1.5).</summary>
		public static readonly float[] Destinations = { 10, 30, 50, 70, 90, 110, 130, 150, 170, 190, 230, 372 };
	}
	public static class ArrivalMeadow { public const float Back = 32, Forward = 105, Portal = 54.73f, PortalY = 5.91f, Stag = 75, Tree = 85, Light = 90; }
	public static class DangerousWoods { public const float Back = 0, Forward = 115, Tick1 = 20, Tick2 = 22, Shroom = 30, Bridge = 43, BoxPlatform = 55, BendingPlatform = 60, PlatformY = 1f, Boar = 80, BoarWallL = 72, BoarWallR = 90, Mine = 100; }
	public static class TheStickTomb { public const float Back = 0, Forward = 65, HidingPlace = 8, Tomb = 20, Plate = 35, StoneDoor = 40, SecretPlatform = 45; }
	public static class SequoiaOfDreams { public const float Back = 0, Forward = 65, GreatTree = 25, Sausage = 30, Labyrinth1 = 40, Decoration = 47, Labyrinth2 = 55; }
	public static class TreeTrunkRush { public const float Back = 0, Forward = 45, Start = 10, TrunkCheckpoint = 23.5f, TrunkCheckpointY = 4.35f, CloudY = 20; }
	public static class SpaceShipThicket { public const float Back = 0, Telescope = 12, SpaceShip = 25, Rocket = 10; }
	/// <summary>AsteroidBork positions are (x, y) in open space; SpaceBalthazar starts at (0, 0).</summary>
	public static class AsteroidBork
	{
		/// <summary>
		/// Start is passed to Common as the respawn point, where the Vector2 widens to a Vector3
		/// with z 0.
		/// </summary>
		public static readonly Vector2 Start = new Vector2(0, 0), Fuel = new Vector2(0, 5), HotDog = new Vector2(0, 15), Duck = new Vector2(10, 0),
			Planet = new Vector2(20, 10), Asteroid = new Vector2(-6, 0), DogHut = new Vector2(40, 0), Lajka = new Vector2(50, 20);
		/// <summary>
		/// BuildAsteroidBork hands these to FollowPlayerCamera as its x and y limits.
		/// </summary>
		public const float Xmin = -10, Xmax = 60, Ymin = -10, Ymax = 40;
	}

	/// <summary>
	/// Register only sets the global 2D layer matrix and passes builders to Host; it creates no
	/// objects itself. Every scene builder starts with Common, directly or through Forest. That is
	/// why the camera, GameLoop and canvases already exist when later steps look them up with
	/// GameObject.Find.
	/// </summary>
	public static void Register()
	{
		int L(string n) => LayerMask.NameToLayer(n);
		// The project's layer matrix. Falling platforms pass through Ground; the invincible player
		// (sausage) passes enemies and hazards. Player/Enemies stays a colliding pair: enemy bodies
		// and ticks are solid to him, and the enemies' AttackCollider triggers sit on the Enemies
		// layer, so they reach Balthazar but not the invincible player (that is what the
		// InvinciblePlayer/Enemies pair is for).
		Physics2D.IgnoreLayerCollision(L("Ground"), L("FallingPlatforms"), true);
		Physics2D.IgnoreLayerCollision(L("InvinciblePlayer"), L("Enemies"), true);
		Physics2D.IgnoreLayerCollision(L("InvinciblePlayer"), L("Hazards"), true);
		// Passing false turns collision back on for this pair. Physics2D layer settings are global
		// and outlast scene loads, so the pair is stated rather than left at whatever it was.
		Physics2D.IgnoreLayerCollision(L("Player"), L("Enemies"), false);

		// Prefab builders fill in the GameObject they are given. Dog is also called directly by
		// BuildHouse and BuildTreeTrunkRush.
		Host.RegisterPrefab("Prefabs/Characters/Balthazar", Dog);
		Host.RegisterPrefab("Prefabs/Devices/ToyBall", Ball);
		// The prefab stick gets gravity 1, so it falls and its Stick script is on. The tomb's
		// stick is built with gravity 0.
		Host.RegisterPrefab("Prefabs/Devices/Forest/Stick", g => StickObj(g, 1));
		Host.RegisterPrefab("Prefabs/Enemies/Tick", TickObj);
		Host.RegisterPrefab("Prefabs/Enemies/CatProjectile", CatProjectileObj);
		Host.RegisterPrefab("Prefabs/Enemies/CatPilot", CatPilotObj);

		Host.RegisterScene("House", BuildHouse);
		Host.RegisterScene("ArrivalMeadow", BuildArrivalMeadow);
		Host.RegisterScene("DangerousWoods", BuildDangerousWoods);
		Host.RegisterScene("TheStickTomb", BuildStickTomb);
		Host.RegisterScene("SequoiaOfDreams", BuildSequoia);
		Host.RegisterScene("TreeTrunkRush", BuildTreeTrunkRush);
		Host.RegisterScene("SpaceShipThicket", BuildSpaceShipThicket);
		Host.RegisterScene("AsteroidBork", BuildAsteroidBork);
	}

	// ---- helpers ----
	static int Layer(string n) => LayerMask.NameToLayer(n);
	// A plank's outline (an edge collider traced round a 2 x 0.2 board, so it has some thickness).
	static Vector2[] Plank => new[] { new Vector2(-1, 0), new Vector2(1, 0), new Vector2(1, -0.2f), new Vector2(-1, -0.2f) };

	/// <summary>
	/// (x, y) is local. With a parent it is measured from the parent; without one it is the world
	/// position. The z is always 0.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		var g = new GameObject(name);
		// With false, the parent's transform does not change the local values, so the
		// localPosition set next is relative to the parent.
		if (parent != null) g.transform.SetParent(parent.transform, false);
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>
	/// The offset moves the collider away from the pivot. For example, PassageTo raises its 4-high
	/// trigger by 1.5.
	/// </summary>
	static BoxCollider2D Box(GameObject g, float w, float h, bool trigger = false, float ox = 0, float oy = 0)
	{
		var c = g.AddComponent<BoxCollider2D>();
		c.size = new Vector2(w, h); c.offset = new Vector2(ox, oy); c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// Rotation is always frozen here. Ball, CatProjectile and the door pieces set freezeRotation
	/// back to false on the returned body, so they can spin.
	/// </summary>
	static Rigidbody2D Body(GameObject g, float gravity = 1, bool kinematic = false)
	{
		var r = g.AddComponent<Rigidbody2D>();
		r.gravityScale = gravity; r.isKinematic = kinematic; r.freezeRotation = true;
		return r;
	}

	/// <summary>A blank sprite w x h units (32 pixels a unit).</summary>
	static Sprite Blank(float w = 1, float h = 1)
	{
		// The size in pixels is truncated and never drops below 1. w 0.3 gives 9.6, so 9 px, which
		// is 0.28125 units at 32 px a unit. w 0.01 gives 0, raised to 1 px. Each call makes its
		// own texture.
		int pw = Math.Max(1, (int)(w * 32)), ph = Math.Max(1, (int)(h * 32));
		// The centred pivot puts the sprite's middle on the object, like the centred box
		// colliders.
		return Sprite.Create(new Texture2D(pw, ph), new Rect(0, 0, pw, ph), new Vector2(0.5f, 0.5f), 32);
	}

	/// <summary>
	/// on = false leaves the renderer present but hidden, so scripts can find it and turn it on.
	/// alpha changes only the tint's alpha.
	/// </summary>
	static SpriteRenderer Spr(GameObject g, bool on = true, float w = 1, float h = 1, float alpha = 1)
	{
		var s = g.AddComponent<SpriteRenderer>();
		s.sprite = Blank(w, h); s.enabled = on; s.color = new Color(1, 1, 1, alpha);
		return s;
	}

	/// <summary>Animator with a table: "Trigger=State" entries and "State>Next@seconds" entries.</summary>
	static Animator Anim(GameObject g, string start, params string[] table)
	{
		var a = g.AddComponent<Animator>();
		foreach (var e in table)
		{
			// An entry with '=' after its first character maps a trigger to a state.
			// "Attacking=Attack" gives trigger Attacking, state Attack.
			int i = e.IndexOf('=');
			if (i > 0) { a.MapTrigger(e.Substring(0, i), e.Substring(i + 1)); continue; }
			var p = e.Split('>', '@');
			// The invariant culture makes "0.5" parse the same on machines whose locale uses a
			// decimal comma.
			a.MapFollow(p[0], p[1], float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture));
		}
		// With a null start no state is played. Every caller here passes one.
		if (start != null) a.Play(start);
		return a;
	}

	/// <summary>
	/// Makes a named child holding one component and returns that component, as in
	/// Child&lt;Light&gt;(...).intensity = 0.
	/// </summary>
	static T Child<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component => Obj(name, x, y, parent).AddComponent<T>();

	/// <summary>
	/// top is the upper surface's y and depth the thickness, so the centre sits depth/2 below top.
	/// Ground("Floor", -3, 400) gives centre (198.5, -0.5), a 403 x 1 box and a top at y 0.
	/// </summary>
	static GameObject Ground(string name, float x0, float x1, float top = 0, float depth = 1)
	{
		var g = Obj(name, (x0 + x1) / 2, top - depth / 2);
		// The Ground layer is the one Register sets apart from FallingPlatforms.
		g.layer = Layer("Ground");
		Box(g, x1 - x0, depth);
		Spr(g, true, x1 - x0, depth);
		return g;
	}

	/// <summary>Floor from x0 to x1 with walls of the given height at both ends.</summary>
	static void Floor(float x0, float x1, float wall = 12, float pit0 = 0, float pit1 = 0)
	{
		// A pit is built only when pit1 > pit0. Its floor's top is 1.2 below the main floor.
		// DangerousWoods (40..48) gets floors x0..40, 40..48 at top -1.2, and 48..x1.
		if (pit1 > pit0) { Ground("Floor", x0, pit0); Ground("PitFloor", pit0, pit1, -1.2f); Ground("Floor2", pit1, x1); }
		else Ground("Floor", x0, x1);
		// Walls pass wall as both top and depth, so they stand from y 0 up to y wall, just outside
		// the floor ends. Floor(-3, 400, 20) gives walls at x -4..-3 and 400..401, each y 0..20.
		Ground("WallLeft", x0 - 1, x0, wall, wall);
		Ground("WallRight", x1, x1 + 1, wall, wall);
	}

	/// <summary>
	/// Forest passes direction -1 for the back passage and 1 for the forward one.
	/// </summary>
	static Passage PassageTo(string scene, float x, int direction)
	{
		var g = Obj("Passage" + scene, x, Stand);
		g.tag = "Passage";
		// The 1 x 4 trigger is raised by 1.5. With the object at y 0.3 it spans y -0.2 to 3.8, so
		// it covers the whole height Balthazar moves through near the floor.
		Box(g, 1, 4, true, 0, 1.5f);
		var p = g.AddComponent<Passage>();
		p.sceneName = scene; p.direction = direction;
		return p;
	}

	/// <summary>A trigger device with a floating key tip child.</summary>
	static GameObject Tipped(string name, float x, float y, float w, float h, string tip = "ToolTip")
	{
		// The trigger is w x h, centred on (x, y). The hidden tip child sits h/2 + 0.5 above the
		// centre, 0.5 over the box top. The Telescope (h 2 at y 1) has its box at y 0..2 and its
		// tip at y 2.5.
		var g = Obj(name, x, y);
		Box(g, w, h, true);
		Spr(g);
		Spr(Obj(tip, 0, h / 2 + 0.5f, g), false);
		return g;
	}

	/// <summary>What every level holds: GameLoop with the level script, MainCamera, InputControl,
	/// Characters and the UI objects. White is the WhiteBG alpha at the start.</summary>
	static T Common<T>(string scriptName, Vector3 respawn, float groundLevel, float leftBarrier, float white, bool smartsBar = true) where T : LevelSpecificScript
	{
		// The level script sits on its own object named scriptName. GameLoop holds a reference to
		// it along with the respawn point, ground level and left barrier.
		var ls = Obj(scriptName).AddComponent<T>();
		var gl = Obj("GameLoop").AddComponent<GameLoop>();
		gl.ls = ls; gl.respawnlocation = respawn; gl.groundLevel = groundLevel; gl.leftBarrier = leftBarrier;

		var cam = Obj("MainCamera", respawn.x, respawn.y);
		// Obj only sets z 0, so the camera's world z is moved to -10 to look at the z = 0 plane
		// where everything is built.
		cam.transform.position = new Vector3(respawn.x, respawn.y, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<FollowPlayerCamera>();
		// The two image effects start disabled, so scripts can turn them on later.
		cam.AddComponent<Fisheye>().enabled = false;
		cam.AddComponent<MotionBlur>().enabled = false;

		Obj("InputControl").AddComponent<InputControl>();
		Obj("Characters");
		Obj("UI").AddComponent<CalleTix.BaseUI>();
		var canvas = Obj("Canvas"); canvas.AddComponent<Canvas>();
		var ui = Obj("UICanvas"); ui.AddComponent<Canvas>();
		Label(canvas, "HelpText", "", false);
		Obj("GeneralSounds").AddComponent<AudioSource>();
		var music = Obj("MusicManager");
		// The music starts silent when WhiteBG starts opaque (white > 0, which only the House
		// passes) and at full volume otherwise.
		music.AddComponent<AudioSource>().volume = white > 0 ? 0 : 1;
		music.AddComponent<AudioFadeScript>(); // the House's script fades its music in itself
		// A 20 x 12 sprite with sorting order 1000 draws over everything else, with its alpha set
		// to white.
		Spr(Obj("WhiteBG"), true, 20, 12, white).sortingOrder = 1000;
		Spr(Obj("RetrySprite"), false, 4, 2, 0);
		Spr(Obj("WellDoneSprite"), false, 4, 2, 0);

		// The filler's own texture is a copy of the bar art; the art is made opaque white here so
		// that the redraws of SmartsBar show as cleared columns.
		var art = Resources.Load<Sprite>("Sprites/UI/custom_smartsbarfiller");
		var filler = Obj("Filler", 0, 0, ui);
		var fs = filler.AddComponent<SpriteRenderer>();
		if (art != null)
		{
			var px = new Color[art.texture.width * art.texture.height];
			for (int i = 0; i < px.Length; i++) px[i] = Color.white;
			art.texture.SetPixels(px);
			// The filler gets its own texture of the art's size, filled with the same white
			// pixels. Without the art it gets a 12 x 1 blank sprite.
			var t = new Texture2D(art.texture.width, art.texture.height);
			t.SetPixels(px);
			fs.sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
		}
		else fs.sprite = Blank(12, 1);
		// Only AsteroidBork passes false. Its Filler object exists but has no SmartsBar.
		if (smartsBar) filler.AddComponent<SmartsBar>();

		// Both buttons call GameLoop methods. QuitButton hides their images and disables them
		// until the quit menu is shown.
		QuitButton(canvas, "QuitYes", gl.QuitGame);
		QuitButton(canvas, "QuitNo", gl.ExitQuitMenu);
		Label(canvas, "QuitText", "Quit the game? Your progress is saved at checkpoints.", false);
		return ls;
	}

	static Text Label(GameObject parent, string name, string text, bool on)
	{
		var t = Obj(name, 0, 0, parent).AddComponent<Text>();
		t.text = text; t.enabled = on;
		return t;
	}

	static Button QuitButton(GameObject canvas, string name, UnityEngine.Events.UnityAction click)
	{
		var g = Obj(name, 0, 0, canvas);
		g.AddComponent<Image>().enabled = false;
		var b = g.AddComponent<Button>();
		b.enabled = false;
		b.onClick.AddListener(click);
		return b;
	}

	static void Follow(GameObject target)
	{
		// Finds the camera by object name, so this must run after Common has created "MainCamera".
		GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>().objectToFollow = target;
	}

	// ---- prefabs ----

	/// <summary>Balthazar: the prefab, also placed in the House and TreeTrunkRush scenes.</summary>
	static void Dog(GameObject g)
	{
		// The Player tag and layer put him in the Player/Enemies pair that Register keeps
		// colliding.
		g.tag = "Player"; g.layer = Layer("Player");
		// A gravity scale of 2 doubles the project gravity for him alone.
		Body(g, 2);
		Box(g, 0.8f, 0.6f);
		Spr(g, true, 1, 0.6f);
		Anim(g, "Idle");
		g.AddComponent<BalthazarController>();
		var pee = Obj("PeeCollider", 0, 0, g);
		// The trigger reaches 0.2 beyond each side of his 0.8 x 0.6 box and 0.1 above and below
		// it.
		Box(pee, 1.2f, 0.8f, true);
		pee.AddComponent<PeeCollider>();
		Child<ParticleSystem>(g, "ScareParticleSystem");
		Child<ParticleSystem>(g, "ExcitementParticleSystem");
	}

	static void Ball(GameObject g)
	{
		g.tag = "Ball";
		// Rotation is freed so the ball can roll. The radius-0.25 circle is its solid shape, and
		// the 1 x 1 trigger is a wider area around it.
		Body(g, 1).freezeRotation = false;
		g.AddComponent<CircleCollider2D>().radius = 0.25f;
		Box(g, 1, 1, true);
		Spr(g, true, 0.5f, 0.5f);
		var b = g.AddComponent<ToyBall>();
		b.xRange = 3; b.yRange = 2; b.smartsDrainRate = 0.02f;
	}

	/// <summary>The stick: StickSprite and PickupArea children; gravity 0 while it waits in the tomb.</summary>
	static void StickObj(GameObject g, float gravity)
	{
		// With gravity 0, the sprite is hidden and Stick is disabled, as for the stick waiting in
		// the tomb. A positive gravity shows both.
		Body(g, gravity);
		Box(g, 1, 0.15f);
		Spr(Obj("StickSprite", 0, 0, g), gravity > 0, 1, 0.15f);
		var p = Obj("PickupArea", 0, 0, g);
		Box(p, 1.5f, 1.5f, true);
		p.AddComponent<StickPickupArea>();
		g.AddComponent<Stick>().enabled = gravity > 0;
	}

	static void TickObj(GameObject g)
	{
		g.layer = Layer("Enemies");
		Body(g, 1);
		Box(g, 0.3f, 0.3f);
		Spr(g, true, 0.3f, 0.3f);
		g.AddComponent<Tick>();
	}

	/// <summary>An enemy's AttackCollider child: a disabled trigger in front of it (Enemies layer).</summary>
	static void Attack(GameObject enemy, float reach)
	{
		// A new child starts on the default layer, so it is moved to Enemies separately from its
		// parent.
		var a = Obj("AttackCollider", 0, 0, enemy);
		a.layer = Layer("Enemies");
		// The trigger is shifted forward by reach. A cat of width 0.6 gets reach 0.5, so the
		// trigger spans x 0.1..0.9 from its pivot. The Boar (width 1) gets 0.7, spanning 0.3..1.1.
		// The trigger starts disabled.
		Box(a, 0.8f, 0.5f, true, reach, 0).enabled = false;
		a.AddComponent<StandardAttack>();
		a.AddComponent<HitboxBehaviour>();
	}

	static T EnemyObj<T>(GameObject g, float w) where T : Enemy
	{
		// The box sits 0.02 low, so the wall probe (as tall as the box, around the pivot) clears
		// the floor while the platform probe under the feet still meets it.
		g.layer = Layer("Enemies");
		Body(g, 1);
		// An enemy placed at Stand (0.3) has its box spanning y -0.02 to 0.58.
		Box(g, w, 0.6f, false, 0, -0.02f);
		Spr(g, true, w, 0.6f);
		// The animator starts in Walk. The Attacking trigger goes to Attack, which returns to Walk
		// after 0.5 s.
		Anim(g, "Walk", "Attacking=Attack", "Attack>Walk@0.5");
		var e = g.AddComponent<T>();
		// Every enemy built here, the Boar included, shares this attack state name, threshold and
		// speed.
		e.attackAnimationStateName = "Attack"; e.attackThreshold = 1.1f; e.speed = 1f;
		Attack(g, w / 2 + 0.2f);
		return e;
	}

	/// <summary>A thrown cat: lands (its box turns on near Balthazar) and is a plain Enemy then. The
	/// circle keeps it on the ground while the box is off.</summary>
	static void CatProjectileObj(GameObject g)
	{
		// Built as a plain enemy first. Then its box is switched off and a radius-0.3 circle, half
		// its 0.6 width, carries it instead.
		EnemyObj<Enemy>(g, 0.6f);
		g.GetComponent<BoxCollider2D>().enabled = false;
		g.GetComponent<Rigidbody2D>().freezeRotation = false;
		g.AddComponent<CircleCollider2D>().radius = 0.3f;
		g.AddComponent<CatProjectile>();
	}

	static void CatPilotObj(GameObject g)
	{
		// Gravity 0 and a trigger box let it fly and overlap things rather than collide with them.
		Body(g, 0);
		Box(g, 0.8f, 0.4f, true);
		Spr(g, true, 0.8f, 0.4f);
		Anim(g, "Fly", "Exploding=Explode", "Explode>Done@0.5");
		var ex = Obj("Explosion", 0, 0, g);
		ex.layer = Layer("Hazards");
		// The explosion circle, radius 1, starts disabled on the Hazards layer, which the
		// invincible player ignores.
		var c = ex.AddComponent<CircleCollider2D>(); c.radius = 1; c.enabled = false;
		ex.AddComponent<Hazard>();
		g.AddComponent<CatPilot>();
	}

	// ---- scenes ----

	static GameObject Hydrant(string name, float x, bool boss = false)
	{
		// Centred at y 0.75, the 1.5-high box spans y 0 to 1.5, so it stands on the floor.
		var h = Obj(name, x, 0.75f);
		h.tag = "Checkpoint";
		Box(h, 1, 1.5f, true);
		Spr(h, true, 1, 1.5f);
		Child<Light>(h, "HydrantLight", 0, 1).intensity = 0;
		Spr(Obj("HydrantBone", 0, 1, h), false);
		// Only BossFightHydrant passes boss = true.
		h.AddComponent<Hydrant>().bossfight = boss;
		return h;
	}

	static void BallHidingPlace(string name, float x)
	{
		// At y 1 the 2-high trigger spans y 0 to 2.
		var hide = Obj(name, x, 1);
		Box(hide, 1.5f, 2, true); Spr(hide);
		Spr(Obj("BallIndicator", 0, 1.5f, hide), true, 0.5f, 0.5f);
		// global:: is needed because this method's name hides the type of the same name inside
		// Levels.
		hide.AddComponent<global::BallHidingPlace>();
	}

	static GameObject Rope(string name, float x)
	{
		// The trigger, 2.8 high and offset by -1.4, hangs from the pivot at y 4 down to y 1.2.
		// LineTip marks that lower end.
		var r = Obj(name, x, House.RopePivotY);
		Box(r, 0.4f, 2.8f, true, 0, -1.4f);
		Spr(r, true, 0.1f, 2.8f);
		Obj("LineTip", 0, -2.8f, r);
		var t = r.AddComponent<ToyLine>();
		t.pendulum = true; t.pendulumMaxAngle = 10; t.rotationSpeed = 0.5f; t.smartsDrainRate = 0.03f; t.xRange = 2; t.yRange = 3;
		return r;
	}

	static void BuildHouse()
	{
		// The House starts with respawn (0, 0.3), ground level 4.5, left barrier 7 and white 1, so
		// WhiteBG begins opaque and the music silent.
		Common<HouseSpecificScript>("SpecificScript", new Vector3(House.Start, Stand, 0), 4.5f, 7f, 1f);
		Floor(-3, 400, 20);
		// Dog builds on an object named "Balthazar", which the Find on the next line relies on.
		Dog(Obj("Balthazar", House.Start, Stand));
		Follow(GameObject.Find("Balthazar")); // the House's script links no camera: the editor sets it
		// Dustin floats faster than Balthazar walks (10 against 4); his meeting trigger is 1 wide.
		var d = Obj("Dustin", House.Dustin, 1.5f);
		Spr(d, true, 1, 1.5f);
		Anim(d, "Idle");
		var meet = Obj("MeetingCollider", 0, -1, d);
		Box(meet, 1, 2, true);
		meet.AddComponent<HouseDustinMeetingBehaviour>();
		d.AddComponent<Dustin>().speed = 10;
		// names[i] pairs with Destinations[i]. The loop count 12 matches both arrays, so a new
		// destination needs both arrays and the count changed.
		string[] names = { "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh", "Eight", "Ninth", "Tenth", "Eleventh", "Twelfth" };
		for (int i = 0; i < 12; i++) Obj(names[i] + "Destination", House.Destinations[i], 1.5f);

		Hydrant("Hydrant1", House.Hydrant1);
		Hydrant("Hydrant2", House.Hydrant2);

		var mp = Obj("MovingPlatform", House.MovingPlatform, House.PlatformY);
		mp.layer = Layer("Ground");
		Box(mp, 2, 0.2f); Spr(mp, true, 2, 0.2f);
		var m = mp.AddComponent<MovingPlatform>();
		// moveSpeed and the two ranges are handed to MovingPlatform. The platform is a solid
		// Ground-layer board like the others.
		m.moveSpeed = 0.02f; m.leftRangeX = 3; m.rightRangeX = 3;

		var ft = Obj("FallingTable", House.FallingTable, House.PlatformY);
		ft.layer = Layer("Ground");
		// A kinematic body with gravity 0 keeps the table in place until FallingPlatform acts on
		// it.
		Body(ft, 0, true);
		Box(ft, 2, 0.2f); Spr(ft, true, 2, 0.2f);
		ft.AddComponent<FallingPlatform>().delay = 0.5f;

		var dp = Obj("DisappearingPlatform", House.DisappearingPlatform, House.PlatformY);
		dp.layer = Layer("Ground");
		// The edge outline runs from local y 0 to -0.2, so at y 1 this plank spans y 0.8 to 1.0,
		// lower than the box platforms' 0.9 to 1.1.
		dp.AddComponent<EdgeCollider2D>().points = Plank;
		Spr(dp, true, 2, 0.2f);
		dp.AddComponent<DisappearingPlatform>();

		Rope("ToyRope", House.Rope1);
		Rope("ToyRope2", House.Rope2);

		// Lower than the platforms (their undersides are at 0.8), so its patrol passes under them.
		var vac = Obj("Vacuum", House.Vacuum, 0.35f);
		Body(vac, 1);
		Box(vac, 1, 0.7f); Spr(vac, true, 1, 0.7f);
		var sc = vac.AddComponent<MovableScare>();
		sc.smartsDrainRate = 0.03f; sc.speed = 0.5f; sc.xRange = 4; sc.yRange = 2;

		// At y 0.3 the 0.6-high trigger spans y 0 to 0.6.
		var bed = Obj("Bed", House.Bed, 0.3f);
		Box(bed, 3, 0.6f, true); Spr(bed, true, 3, 0.6f);
		Anim(bed, "Idle");
		bed.AddComponent<BouncyObject>();

		var choc = Obj("ChocolateBlock", House.Chocolate, 0.25f);
		// The chocolate is a solid box on Hazards, a layer the invincible player passes through.
		choc.layer = Layer("Hazards");
		Box(choc, 1, 0.5f); Spr(choc, true, 1, 0.5f);
		choc.AddComponent<ChocolateBlock>();

		// These build two 0.5 x 0.8 walls at x 175.75..176.25 and 183.75..184.25, with y 0 to 0.8.
		// They fence the cat at 180, four units either way.
		Ground("CatWallLeft", House.CatWallL - 0.25f, House.CatWallL + 0.25f, 0.8f, 0.8f);
		Ground("CatWallRight", House.CatWallR - 0.25f, House.CatWallR + 0.25f, 0.8f, 0.8f);
		EnemyObj<Enemy>(Obj("Cat", House.Cat, Stand), 0.6f);

		var ball = Obj("ToyBall", House.Ball, 0.25f);
		Ball(ball);
		BallHidingPlace("BallHidingPlace", House.BallHidingPlace);

		var help = Obj("HelpZone", House.HelpZone, 1);
		Box(help, 2, 2, true);
		help.AddComponent<HelpBottomScript>().HelpText = "Press Up at the hiding place for the ball, Down to grab and drop it.";
		var tut = Obj("TutorialArea", House.TutorialArea, 1);
		Box(tut, 2, 2, true);
		tut.AddComponent<TutorialAreas>();

		// The boss arena: the initializer sets the camera to x 348..365.45. The arena's own ball
		// hiding place serves the four hits the boss takes.
		BallHidingPlace("BossBallHidingPlace", House.BossBallHidingPlace);
		Hydrant("BossFightHydrant", House.BossHydrant, true);
		var init = Obj("BossFightInitializer", House.BossInitializer, 1.5f);
		Box(init, 1, 3, true);
		init.AddComponent<CatBossInitializer>();
		// The boss body is a solid 2 x 2 box centred at y 1, spanning y 0 to 2, on the Enemies
		// layer.
		var boss = Obj("LinuxTheFatCat", House.Boss, 1);
		boss.layer = Layer("Enemies");
		Body(boss, 1);
		Box(boss, 2, 2); Spr(boss, true, 2, 2);
		// Triggers map to states, and the timed entries lead back to Idle, except JumpStart, which
		// rests in JumpMiddle until Landing.
		Anim(boss, "Idle", "Jumping=JumpStart", "JumpStart>JumpMiddle@0.2", "Landing=JumpEnd", "JumpEnd>Idle@0.3",
			"Throw=Throw", "Throw>Idle@0.5", "Scare=Scare", "EndScare=Idle", "Wounded>Idle@1", "Attacking=Idle");
		boss.AddComponent<AudioSource>();
		boss.AddComponent<CatBoss>();
		var kz = Obj("KillZone", 0, 0, boss);
		kz.layer = Layer("Hazards");
		var poly = kz.AddComponent<PolygonCollider2D>();
		// A 2-wide strip from local y -1.1 to -0.9 straddles the bottom edge of the boss box. It
		// starts disabled.
		poly.points = new[] { new Vector2(-1, -1.1f), new Vector2(1, -1.1f), new Vector2(1, -0.9f), new Vector2(-1, -0.9f) };
		poly.enabled = false;
		kz.AddComponent<Hazard>();
		foreach (var w in new[] { "CatWaveEffect", "CatWaveEffect1", "CatWaveEffect2", "CatWaveEffect3" })
			Spr(Obj(w, 0, 0, boss)).transform.localScale = new Vector3(0.01f, 0.01f, 1);
		var door = Obj("Door", House.Door, 3);
		door.layer = Layer("Ground");
		// Centred at y 3, the 6-high solid box spans y 0 to 6 on the Ground layer, closing the
		// arena.
		Box(door, 1, 6); Spr(door, true, 1, 6);
		door.AddComponent<DoorShatter>();
		// The pieces sit at local y -2, 0 and 2 (i * 2 - 4). Each is 2 high, so together they
		// cover the door's height. Gravity 0, rotation free.
		for (int i = 1; i <= 3; i++) { var p = Obj("DoorPiece" + i, 0, i * 2 - 4, door); Body(p, 0).freezeRotation = false; Spr(p, true, 1, 2); }
		var targets = Obj("JumpTargets");
		float[] tx = { 352, 358, 364 };
		// The inner Obj creates each JumpTarget at y 1 under JumpTargets. Its Marker child at
		// local -1 sits at world y 0, on the floor.
		for (int i = 0; i < 3; i++) Obj("Marker", 0, -1, Obj("JumpTarget" + (i + 1), tx[i], 1, targets));
		Obj("FinalJump", 362, 1);
		Spr(Obj("JumpIndicator"), false);
		Spr(Obj("JumpIndicatorShadow"), false);
		Obj("BossCats");
		// Found by the names Common gave the canvases, so these lines must follow the Common call.
		var uic = GameObject.Find("UICanvas");
		var canvas = GameObject.Find("Canvas");
		Spr(Obj("LinuxLabel", 600, 100, uic), false, 6, 1);
		Spr(Obj("LinuxUnderLabel", 600, 40, uic), false, 6, 1);
		for (int i = 1; i <= 3; i++) Spr(Obj("LifeHeart" + i, 30 * i, 300, uic), false);
		Spr(Obj("LifeBox", 60, 300, uic), false, 4, 1);
		Label(canvas, "BossLabel", "Catulhu", false);
		var arrow = Obj("CatArrow", 0, 0, uic);
		// Adds a RectTransform to the arrow object.
		arrow.AddComponent<RectTransform>();
		Spr(arrow, false);
		var bm = Obj("BossFightMusic");
		bm.AddComponent<AudioSource>().volume = 0;
		bm.AddComponent<AudioFadeScript>();

		// The fridge portal; its victory button goes on to the forest, where the exit portal is.
		var fridge = Obj("FridgePortal", House.Fridge, 1.5f);
		Spr(fridge, true, 2, 3);
		Anim(fridge, "Closed", "Opening=Opening", "Opening>Open@1");
		fridge.AddComponent<FridgePortal>();
		Child<Light>(fridge, "FridgePortalLight", 0, 1).intensity = 0;
		Spr(Obj("FridgePortalWhirl", 0, 0, fridge), false, 2, 2);
		var vb = Obj("VictoryButton", 0, -100, canvas);
		vb.AddComponent<Image>().enabled = false;
		vb.AddComponent<Shadow>().enabled = false;
		vb.AddComponent<Outline>().enabled = false;
		var btn = vb.AddComponent<Button>();
		btn.enabled = false;
		// The button loads ArrivalMeadow by scene name.
		btn.onClick.AddListener(() => SceneManager.LoadScene("ArrivalMeadow"));
		Label(vb, "ButtonText", "Continue to the forest", false);
	}

	/// <summary>A forest level: floor, the two passages (Back or Forward may be null) and the level
	/// script on "SpecificScript" (or another name).</summary>
	static T Forest<T>(string back, float bx, string forward, float fx, Vector3 respawn, string script = "SpecificScript", float pit0 = 0, float pit1 = 0) where T : LevelSpecificScript
	{
		// Forest levels use ground level 4.5, a left barrier 7 past the back passage, and white 0,
		// so WhiteBG is clear and the music plays at once.
		var ls = Common<T>(script, respawn, 4.5f, bx + 7f, 0f);
		// The floor runs 3 past each passage. ArrivalMeadow (32, 105) gets a floor from 29 to 108
		// and a left barrier at 39. With no forward passage the floor ends at bx + 43.
		Floor(bx - 3, (forward != null ? fx : bx + 40) + 3, 20, pit0, pit1);
		if (back != null) PassageTo(back, bx, -1);
		if (forward != null) PassageTo(forward, fx, 1);
		return ls;
	}

	static void BuildArrivalMeadow()
	{
		// The back passage (to the House, behind a wall that cannot be climbed) only bounds the
		// camera, which ArrivalMeadowScript sets between the outermost passages.
		Forest<ArrivalMeadowScript>("House", ArrivalMeadow.Back, "DangerousWoods", ArrivalMeadow.Forward, new Vector3(56, Stand, 0));
		// The wall stands at x 36..37 with y 0 to 20.
		Ground("PortalWall", 36, 37, 20, 20);
		var p = Obj("ExitPortal", ArrivalMeadow.Portal, ArrivalMeadow.PortalY);
		Spr(p, true, 2, 3);
		Anim(p, "Closed", "Opening=Opening", "Opening>Open@1");
		p.AddComponent<ExitPortal>();
		Child<Light>(p, "FridgePortalLight", 0, 1).intensity = 0;
		Spr(Obj("FridgePortalWhirl", 0, 0, p), false, 2, 2);
		var stag = Obj("Stag", ArrivalMeadow.Stag, 1);
		Spr(stag, true, 1.5f, 2); Anim(stag, "Idle");
		stag.AddComponent<Stag>();
		var sm = Obj("StagMeetingCollider", 0, -0.5f, stag);
		Box(sm, 2, 2, true);
		sm.AddComponent<StagMeetingCollider>();
		// The 2 x 4 trigger at y 2 spans y 0 to 4. Its Top sprite child sits 1.5 above the centre.
		var tree = Obj("TransparentTree", ArrivalMeadow.Tree, 2);
		Box(tree, 2, 4, true);
		Spr(Obj("Top", 0, 1.5f, tree), true, 3, 2);
		tree.AddComponent<TransparentTree>();
		var l = Obj("FlickerLight", ArrivalMeadow.Light, 4);
		l.AddComponent<Light>();
		l.AddComponent<Flicker>();
	}

	static void BuildDangerousWoods()
	{
		Forest<DangerousWoodsScript>("ArrivalMeadow", DangerousWoods.Back, "TheStickTomb", DangerousWoods.Forward, new Vector3(3, Stand, 0), "SpecificScript", 40, 48);
		// At y 0.15 the 0.3 box rests on the floor.
		TickObj(Obj("Tick", DangerousWoods.Tick1, 0.15f));
		TickObj(Obj("Tick", DangerousWoods.Tick2, 0.15f));
		var sh = Obj("PsychodelicShroom", DangerousWoods.Shroom, 0.5f);
		Box(sh, 1.5f, 1.5f, true); Spr(sh);
		Anim(sh, "Idle", "Explode=Explode", "Respawn=Idle");
		Child<ParticleSystem>(sh, "PsychodelicCloud");
		sh.AddComponent<PsychodelicShroom>();
		// The linked bridge spans a shallow pit (floor 1.2 lower) from x 40; the pit goes on to 48,
		// past the planks (40..46), so one who falls in walks on and jumps out on the far side.
		var bridge = Obj("LinkedBridge", DangerousWoods.Bridge, 0);
		// The 6 x 1 trigger, raised 0.5, spans x 40..46 and y 0..1, over all three planks.
		Box(bridge, 6, 1, true, 0, 0.5f);
		bridge.AddComponent<LinkedBridge>();
		for (int i = 0; i < 3; i++)
		{
			// Planks at local x -2, 0 and 2 give world x 41, 43 and 45, each 2 wide.
			var pl = Obj("BridgePlank" + (i + 1), i * 2 - 2, 0, bridge);
			pl.layer = Layer("Ground");
			pl.AddComponent<EdgeCollider2D>().points = Plank;
			Spr(pl, true, 2, 0.2f);
			pl.AddComponent<DisappearingPlatform>();
		}
		var bp = Obj("BoxDisappearingPlatform", DangerousWoods.BoxPlatform, DangerousWoods.PlatformY);
		bp.layer = Layer("Ground");
		// Besides the solid 2 x 0.2 board (y 0.9 to 1.1), a 0.4-high trigger raised 0.2 spans y
		// 1.0 to 1.4, reaching above the board's top.
		Box(bp, 2, 0.2f); Box(bp, 2, 0.4f, true, 0, 0.2f); Spr(bp, true, 2, 0.2f);
		bp.AddComponent<DisappearingBoxPlatform>();
		var bend = Obj("BendingPlatform", DangerousWoods.BendingPlatform, DangerousWoods.PlatformY);
		bend.layer = Layer("Ground");
		// The trigger is 0.5 high and raised 0.3, spanning y 1.05 to 1.55 over the board.
		Box(bend, 2, 0.2f); Box(bend, 2, 0.5f, true, 0, 0.3f); Spr(bend, true, 2, 0.2f);
		bend.AddComponent<BendingPlatform>();
		// The walls stand 18 apart, at 72 and 90, with the boar at 80.
		Ground("BoarWallLeft", DangerousWoods.BoarWallL - 0.25f, DangerousWoods.BoarWallL + 0.25f, 0.8f, 0.8f);
		Ground("BoarWallRight", DangerousWoods.BoarWallR - 0.25f, DangerousWoods.BoarWallR + 0.25f, 0.8f, 0.8f);
		var boar = Obj("Boar", DangerousWoods.Boar, Stand);
		EnemyObj<Boar>(boar, 1f);
		boar.AddComponent<RespawnScript>().ythreshold = 10;
		var mine = Obj("BlockedMineEntrance", DangerousWoods.Mine, 1.5f);
		Box(mine, 2, 3, true); Spr(mine, true, 2, 3);
		mine.AddComponent<MineEntrance>();
	}

	static void BuildStickTomb()
	{
		Forest<global::TheStickTomb>("DangerousWoods", TheStickTomb.Back, "SequoiaOfDreams", TheStickTomb.Forward, new Vector3(3, Stand, 0));
		// The hiding place is a 1.5 x 2 trigger at y 1, spanning y 0 to 2, with a hidden tip.
		var hide = Tipped("StickHidingPlace", TheStickTomb.HidingPlace, 1, 1.5f, 2);
		hide.AddComponent<StickHidingPlace>();
		var tomb = Tipped("StickTomb", TheStickTomb.Tomb, 1, 2, 2);
		tomb.AddComponent<StickTombRock>();
		Spr(Obj("PulledStick", 0, 0, tomb), false, 1, 0.15f);
		// A child at local y 3.9 sits at world y 4.9. Gravity 0 leaves it hidden and its Stick
		// disabled.
		StickObj(Obj("Stick", 0, 3.9f, tomb), 0);
		Spr(Obj("KingArturAlone", TheStickTomb.Tomb, 1), true, 2, 2, 0);
		Obj("Lighting", TheStickTomb.Tomb, 5).AddComponent<Light>();
		Obj("StickTombParticleSystem", TheStickTomb.Tomb, 1).AddComponent<ParticleSystem>();
		// The door is solid on the Ground layer and starts in Closed. A Press trigger moves it to
		// Open.
		var door = Obj("StoneDoor", TheStickTomb.StoneDoor, 0.84f);
		door.layer = Layer("Ground");
		Box(door, 1, 1.678831f, false, 0, -0.01558447f); Spr(door, true, 1, 1.7f);
		Anim(door, "Closed", "Press=Open");
		var sd = door.AddComponent<StoneDoorWithSecondaryActivation>();
		// The platform spans x 44..46 and y 1.4..1.6. It starts inactive and is handed to the door
		// as firstObject.
		var secret = Ground("SecretPlatform", TheStickTomb.SecretPlatform - 1, TheStickTomb.SecretPlatform + 1, 1.6f, 0.2f);
		secret.SetActive(false);
		sd.firstObject = secret;
		var plate = Obj("PressurePlate", TheStickTomb.Plate, 0.2f);
		plate.layer = Layer("Ground"); plate.tag = "StickPressure";
		Box(plate, 1, 0.888751f, false, 0, -0.05062532f); Spr(plate, true, 1, 0.8f);
		Anim(plate, "Up", "Press=Pressed");
		// The plate holds the door through its field a, so the door must be built before the
		// plate.
		plate.AddComponent<PressurePlate>().a = sd;
	}

	static void BuildSequoia()
	{
		Forest<global::SequoiaOfDreams>("TheStickTomb", SequoiaOfDreams.Back, "TreeTrunkRush", SequoiaOfDreams.Forward, new Vector3(18, Stand, 0));
		var tree = Obj("GreatTree", SequoiaOfDreams.GreatTree, 1);
		// The tree is tagged Checkpoint like the hydrants.
		tree.tag = "Checkpoint";
		Box(tree, 1.5f, 2, true); Spr(tree, true, 1.5f, 2);
		Child<Light>(tree, "TrunkLight", 0, 1).intensity = 0;
		Spr(Obj("TrunkBone", 0, 1, tree), false);
		tree.AddComponent<GreatTreeCheckpoint>();
		var sausage = Tipped("SausageSpot", SequoiaOfDreams.Sausage, 0.5f, 1.5f, 1.5f);
		Spr(Obj("Sausage", 0, 0, sausage), true, 0.6f, 0.3f);
		Child<ParticleSystem>(sausage, "SausageParticleSystem");
		sausage.AddComponent<SausageScript>();
		// At y 2.3 the 5-high trigger spans y -0.2 to 4.8. The tip sits at 3 above the centre.
		var e1 = Tipped("LabirynthEntrance1", SequoiaOfDreams.Labyrinth1, 2.3f, 2, 5).AddComponent<LabirynthEntrance>();
		var e2 = Tipped("LabirynthEntrance2", SequoiaOfDreams.Labyrinth2, 2.3f, 2, 5).AddComponent<LabirynthEntrance>();
		// Each entrance points at the other, so the two form one two-way pair.
		e1.leadingTo = e2; e2.leadingTo = e1;
		var deco = Obj("RotatingDecoration", SequoiaOfDreams.Decoration, 5);
		Spr(deco);
		deco.AddComponent<RotateDecoration>().rotateZSpeed = 1;
	}

	static void BuildTreeTrunkRush()
	{
		Forest<global::TreeTrunkRush>("SequoiaOfDreams", TreeTrunkRush.Back, "SpaceShipThicket", TreeTrunkRush.Forward, new Vector3(TreeTrunkRush.Start, Stand, 0));
		// TreeTrunkRush places Balthazar in the scene itself. The other forest levels place none.
		Dog(Obj("Balthazar", TreeTrunkRush.Start, Stand));
		// The steps are each 3 wide and 0.3 thick, with 1-unit gaps between them. Their tops rise
		// by 1.2: 1.2, 2.4, 3.6.
		Ground("Step1", 14, 17, 1.2f, 0.3f);
		Ground("Step2", 18, 21, 2.4f, 0.3f);
		Ground("Step3", 22, 25, 3.6f, 0.3f);
		// Centred at 4.35, the 1.5-high box spans y 3.6 to 5.1. It rests on Step3's top, and x
		// 23.5 lies within Step3 (22..25).
		var cp = Obj("TrunkCheckpoint", TreeTrunkRush.TrunkCheckpoint, TreeTrunkRush.TrunkCheckpointY);
		cp.tag = "Checkpoint";
		Box(cp, 1.5f, 1.5f, true); Spr(cp, true, 1.5f, 1.5f);
		Child<Light>(cp, "TrunkLight", 0, 1).intensity = 0;
		Spr(Obj("TrunkBone", 0, 1, cp), false);
		cp.AddComponent<TrunkCheckpoint>();
		var cloud = Obj("EvilCloud", 25, TreeTrunkRush.CloudY);
		cloud.layer = Layer("Hazards");
		// The cloud is centred at x 25 and 60 wide, spanning -5 to 55. That covers this level's
		// floor (-3 to 48) along its whole length at y 20.
		Box(cloud, 60, 2); Spr(cloud, true, 60, 2);
		cloud.AddComponent<EvilCloud>();
		// The anchor sits 7 below the cloud centre, at y 13.
		Obj("EvilCloudCameraAnchor", 0, -7, cloud);
	}

	static void BuildSpaceShipThicket()
	{
		// There is no forward passage, so the floor runs from -3 to 43. The level script goes on
		// an object named "SpaceShipLoop".
		Forest<global::SpaceShipThicket>("TreeTrunkRush", SpaceShipThicket.Back, null, 0, new Vector3(5, Stand, 0), "SpaceShipLoop");
		Tipped("Telescope", SpaceShipThicket.Telescope, 1, 1.5f, 2, "KeyTip").AddComponent<Telescope>();
		var ship = Tipped("SpaceShip", SpaceShipThicket.SpaceShip, 2, 3, 4, "KeyTip");
		ship.AddComponent<SpaceShip>();
		Child<ParticleSystem>(ship, "FireSystem", 0, -2);
		Child<ParticleSystem>(ship, "CloudSystem", -1, -2);
		Child<ParticleSystem>(ship, "CloudSystem1", 1, -2);
		Spr(Obj("BackgroundSky", 20, 10), true, 60, 30);
		Spr(Obj("SpaceFrisbee", 30, 60));
		Obj("FrisbeeParticleSystem", 30, 60).AddComponent<ParticleSystem>();
		Spr(Obj("SpaceRocket", SpaceShipThicket.Rocket, 80));
		var tui = Obj("TelescopeUI", 0, 0, GameObject.Find("UICanvas"));
		foreach (var n in new[] { "TelescopeFrame", "TelescopeStar" })
		{
			var e = Obj(n, 0, 0, tui);
			Spr(e, false);
			var m = e.AddComponent<MovingUIElement>();
			// Both telescope elements start disabled and hidden, each with a vertical range of 20.
			m.enabled = false; m.moveSpeedY = 1; m.upRangeY = 20; m.downRangeY = 20;
		}
	}

	static void BuildAsteroidBork()
	{
		// Ground level and left barrier are both -1000 and WhiteBG starts clear. The SmartsBar is
		// left off, and the plain LevelSpecificScript is used.
		Common<LevelSpecificScript>("SpecificScript", AsteroidBork.Start, -1000, -1000, 0, false);
		var sb = Obj("SpaceBalthazar", AsteroidBork.Start.x, AsteroidBork.Start.y);
		sb.tag = "Player"; sb.layer = Layer("Player");
		// Gravity 0 lets SpaceBalthazar float in open space.
		Body(sb, 0);
		Box(sb, 1, 1); Spr(sb);
		Spr(Obj("BalthazarInside", 0, 0, sb), true, 0.8f, 0.8f);
		Spr(Obj("SpaceSuit", 0, 0, sb));
		Spr(Obj("DirectionArrow", 0, 0, sb), true, 0.3f, 2);
		sb.AddComponent<SpaceBalthazar>();
		var uic = GameObject.Find("UICanvas");
		var gauge = Obj("ForceGauge", 0, -300, uic);
		Spr(gauge, false, 4, 0.5f);
		Spr(Obj("GaugeFill", 0, 0, gauge), false, 4, 0.5f);
		gauge.AddComponent<ForceIndicator>();
		Spr(Obj("UIFuel", -600, 230, uic), false);
		// Follow only sets the target, so the camera limits are set here directly.
		var cam = GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>();
		cam.objectToFollow = sb;
		cam.constrainXmin = AsteroidBork.Xmin; cam.constrainXmax = AsteroidBork.Xmax;
		cam.constrainYmin = AsteroidBork.Ymin; cam.constrainYmax = AsteroidBork.Ymax;

		GameObject At(string n, Vector2 p) => Obj(n, p.x, p.y);
		var fuel = At("FuelCanister", AsteroidBork.Fuel);
		Box(fuel, 1, 1, true); Spr(fuel);
		fuel.AddComponent<FuelCanister>();
		var dog = At("GiantHotDog", AsteroidBork.HotDog);
		Box(dog, 3, 1, true); Spr(dog, true, 3, 1);
		dog.AddComponent<GiantHotDog>();
		var duck = At("SpaceDuck", AsteroidBork.Duck);
		Box(duck, 1, 1, true); Spr(duck);
		duck.AddComponent<SpaceDuck>();
		var planet = At("Planet", AsteroidBork.Planet);
		// The trigger circle has radius 4, wider than the 3 x 3 sprite.
		var pc = planet.AddComponent<CircleCollider2D>(); pc.radius = 4; pc.isTrigger = true;
		Spr(planet, true, 3, 3);
		planet.AddComponent<GravityObject>();
		var ast = At("SpikyAsteroid", AsteroidBork.Asteroid);
		Box(ast, 2, 2); Spr(ast, true, 2, 2);
		ast.AddComponent<SpikyAsteroid>();
		var hut = At("DogHut", AsteroidBork.DogHut);
		Box(hut, 2, 2, true); Spr(hut, true, 2, 2);
		Spr(Obj("HutChecked", 0, 0, hut), false, 2, 2);
		Spr(Obj("HutBone", 0, 1.5f, hut), false);
		hut.AddComponent<DogHut>();
		var lajka = At("Lajka", AsteroidBork.Lajka);
		// The 3 x 3 trigger reaches past the 1.5 x 1.5 sprite. The Opening trigger moves Lajka
		// from Closed to Open.
		Box(lajka, 3, 3, true); Spr(lajka, true, 1.5f, 1.5f);
		Anim(lajka, "Closed", "Opening=Open");
		lajka.AddComponent<Lajka>();
		lajka.AddComponent<LajkaMeeting>();
	}
}
