using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

/// <summary>The boss, the fridge portal and the forest levels.</summary>
public class BossAndForestTests : System.IDisposable
{
    // The boss fight pees on its hydrant, which saves the game.
    public void Dispose() => System.IO.File.Delete("balthazar.s");

    static CatBoss Boss => Play.Find("LinuxTheFatCat").GetComponent<CatBoss>();
    static string Scene => SceneManager.GetActiveScene().name;
    static float Volume(string name) => Play.Find(name).GetComponent<AudioSource>().volume;
    static float White => Play.Find("WhiteBG").GetComponent<SpriteRenderer>().color.a;

    /// <summary>The texts of the enabled UI Text components, as a player reads them.</summary>
    static string Texts() => string.Join("|", Host.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Text>())
        .Where(t => t != null && t.enabled && t.text != "").Select(t => t.text));

    /// <summary>Throws a toy ball at the boss from its right (away from the thrown cats) once it can be hit, and plays until the ball is gone.</summary>
    static void ThrowBall()
    {
        Until(() => Boss.GetComponent<BoxCollider2D>().enabled && !Boss.a.GetCurrentAnimatorStateInfo(0).IsName("Wounded"), 300);
        var ball = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Devices/ToyBall"));
        ball.transform.position = Boss.transform.position + new Vector3(1.6f, 0.3f, 0);
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(-6, 0);
        Until(() => ball == null, 60);
        if (ball != null) Object.Destroy(ball);
        Play.Hold(1);
    }

    static void StartBossFight()
    {
        Play.Start("House");
        Put(Levels.House.BossInitializer);
        Play.Hold(2);
    }

    static bool up, down;

    /// <summary>The keys a player holds this frame in the boss fight: he fetches a ball at the arena's
    /// hiding place (a fresh Up brings it, a fresh Down takes it), carries it to the boss and lets it
    /// go 2.5 units away; he keeps out of the boss's fall, runs from falling cats and jumps the
    /// ones on the ground ahead.</summary>
    static KeyCode[] FightKeys()
    {
        var b = Play.B;
        float x = b.transform.position.x, hide = Levels.House.BossBallHidingPlace, dir = 1;
        var keys = new System.Collections.Generic.List<KeyCode>();
        if (!b.holdingBall)
        {
            var ball = Play.Find("ToyBall");
            if (Mathf.Abs(x - hide) > 0.3f) dir = Mathf.Sign(hide - x);
            else if (ball == null || Mathf.Abs(ball.transform.position.x - hide) > 1) { dir = 0; up = !up; if (up) keys.Add(KeyCode.UpArrow); }
            else { dir = 0; down = !down; if (down) keys.Add(KeyCode.DownArrow); }
        }
        else if (b.fightingBoss && x >= Boss.transform.position.x - 2.5f) keys.Add(KeyCode.DownArrow);
        float landing = Play.Find("JumpIndicator").transform.position.x, bx = Boss.transform.position.x;
        if (Shown("JumpIndicator") && x > Mathf.Min(landing, bx) - 2.5f && x < Mathf.Max(landing, bx) + 2.5f)
            dir = bx > x ? -1 : 1;
        var cats = Play.Find("BossCats").transform.Cast<Transform>().Select(c => c.position).ToList();
        var falling = cats.Where(c => Mathf.Abs(c.x - x) < 3 && c.y >= 0.5f).ToList();
        var near = cats.Where(c => Mathf.Abs(c.x - x) < 2 && c.y < 0.5f).ToList();
        if (falling.Count > 0) dir = -Mathf.Sign(falling[0].x - x);
        else if (near.Count > 0 && dir == 0) dir = -Mathf.Sign(near[0].x - x);
        if (near.Any(c => (c.x - x) * dir > 0) && b.grounded) keys.Add(KeyCode.Space);
        if (dir != 0) keys.Add(dir > 0 ? KeyCode.RightArrow : KeyCode.LeftArrow);
        return keys.ToArray();
    }

    /// <summary>Plays the fight frame by frame until the condition holds (at most max frames).</summary>
    static bool Fight(System.Func<bool> cond, int max)
    {
        for (int i = 0; i < max && !cond(); i++) Play.Hold(1, FightKeys());
        return cond();
    }

    [Fact]
    public void BossFight()
    {
        // From the arena's ball hiding place he takes a ball and walks into the initializer.
        Play.Start("House");
        Play.Hold(120); // the House has faded in
        Put(Levels.House.BossBallHidingPlace);
        Assert.True(Fight(() => Play.B.fightingBoss, 300));
        Play.Hold(1);
        Assert.True(Play.B.holdingBall);
        Assert.Null(Play.Find("BossFightInitializer"));
        Assert.True(Play.B.frozen);
        Assert.Equal("LinuxTheFatCat", Cam.objectToFollow.name);
        Assert.True(Shown("LifeHeart1") && Shown("LifeBox"));
        Assert.Contains("Catulhu", Texts());
        Play.Hold(150);
        Assert.True(Boss.emitting); // the taunt's scare
        Assert.True(Play.B.smarts < 5);
        Assert.True(Volume("BossFightMusic") > 0.9f && Volume("MusicManager") < 0.1f);
        Play.Hold(250);
        Assert.True(Boss.fightInitialized && !Play.B.frozen);
        // Balls from the arena's hiding place, thrown while cats fly and the boss jumps, defeat it
        // (a death resets the fight).
        bool threw = false, jumped = false;
        Assert.True(Fight(() => { threw |= Boss.catCount > 0; jumped |= Shown("JumpIndicator"); return Boss.defeated; }, 60 * 120));
        Assert.True(threw && jumped);
        Play.Hold(600);
        Assert.True(Play.Find("DoorPiece1").transform.position.x > Levels.House.Door + 5); // shattered
        Assert.False(Play.Find("Door").GetComponent<BoxCollider2D>().enabled);
        Assert.True(Volume("MusicManager") > 0.9f && Volume("BossFightMusic") < 0.1f);
        Assert.False(Shown("LifeHeart1") || Shown("LifeBox"));
        Assert.DoesNotContain("Catulhu", Texts());
        Assert.False(Play.B.fightingBoss || Play.B.frozen);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BossHits_InvincibleOnlyAfterThird_DeathResetsFight()
    {
        StartBossFight();
        Play.Hold(400);
        var heart = Play.Find("LifeHeart1").GetComponent<SpriteRenderer>().sprite;
        Until(() => Boss.catCount > 0, 600);
        ThrowBall();
        ThrowBall();
        Assert.Equal(1, Boss.health);
        Assert.False(Boss.invincible || Boss.defeated);
        Assert.NotEqual(heart, Play.Find("LifeHeart1").GetComponent<SpriteRenderer>().sprite);
        Assert.True(Play.Find("BossCats").transform.childCount > 0);

        // He dies on the chocolate; the fight is reset at the boss hydrant.
        Put(Levels.House.Chocolate - 1);
        Until(() => Play.B.dead, 60, KeyCode.RightArrow);
        Until(() => !Play.B.dead, 120);
        Play.Hold(1);
        Assert.Equal(Levels.House.BossHydrant, Play.B.transform.position.x, 0);
        Assert.Equal(3, Boss.health);
        Assert.Equal(heart, Play.Find("LifeHeart1").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(0, Play.Find("BossCats").transform.childCount);

        ThrowBall();
        ThrowBall();
        Assert.False(Boss.invincible);
        ThrowBall();
        Assert.True(Boss.invincible);
        Assert.Equal(0, Boss.health);
        ThrowBall(); // while invincible: no hit
        Assert.False(Boss.defeated);
    }

    [Fact]
    public void FridgePortal()
    {
        // The House started from a saved game, as the menu's continue does.
        Play.Start("House");
        Play.Loop.saveGame();
        Host.Reset();
        Levels.Register();
        Assert.True(Program.StartLevel("House", true));
        Host.RunFrames(1);
        Put(Levels.House.Fridge - 1.5f);
        Play.Hold(5);
        Assert.True(Play.Find("FridgePortal").GetComponent<FridgePortal>().open);
        Assert.True(Shown("WellDoneSprite"));
        Assert.False(Shown("FridgePortalWhirl"));
        Play.Hold(70);
        Assert.True(Shown("FridgePortalWhirl"));
        float light = Play.Find("FridgePortalLight").GetComponent<Light>().intensity;
        Assert.InRange(light, 2, 5);
        Assert.Contains("Continue to the forest", Texts());
        Assert.True(Play.Find("VictoryButton").GetComponent<Button>().enabled);
        Assert.True(Play.Find("VictoryButton").GetComponent<Image>().enabled);
        // Its button goes on to the forest, where Balthazar arrives.
        Play.Find("VictoryButton").GetComponent<Button>().onClick.Invoke();
        Assert.True(Until(() => Scene == "ArrivalMeadow", 60));
        Play.Hold(2);
        Assert.NotNull(Play.Find("Balthazar"));
    }

    [Fact]
    public void Passages()
    {
        // ArrivalMeadow makes him from the prefab and its exit portal throws him out.
        Play.Start("ArrivalMeadow");
        var b = Play.B;
        Assert.True(b.frozenControls);
        Play.Hold(150);
        Assert.InRange(b.transform.position.x, Levels.ArrivalMeadow.Portal + 2, Levels.ArrivalMeadow.Portal + 6);
        Assert.True(b.grounded);
        Assert.Equal(37, Cam.constrainXmin);
        Assert.Equal(100, Cam.constrainXmax);
        // The passage forward: freeze, white fade, then DangerousWoods with the same Balthazar by its back passage.
        Put(Levels.ArrivalMeadow.Forward - 1);
        Play.Hold(30, KeyCode.RightArrow);
        Assert.True(b.frozenControls);
        Assert.True(White > 0.2f);
        Assert.Equal("ArrivalMeadow", Scene);
        Until(() => Scene == "DangerousWoods", 40);
        Play.Hold(1);
        Assert.Same(b, Play.B);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Assert.Equal(Levels.DangerousWoods.Back + 1.5f, b.transform.position.x, 1);
        Assert.Same(b.gameObject, Cam.objectToFollow);
        // TreeTrunkRush holds its own Balthazar: the arriving one stays, the duplicate goes.
        Play.Start("SequoiaOfDreams");
        b = Play.B;
        Put(Levels.SequoiaOfDreams.Forward - 1);
        Play.Hold(20, KeyCode.RightArrow);
        Until(() => Scene == "TreeTrunkRush", 60);
        Play.Hold(1);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Assert.Same(b, Play.B);
        Assert.Equal(Levels.TreeTrunkRush.Back + 1.5f, b.transform.position.x, 1);
    }

    [Fact]
    public void PassageEnteredTwice_ChangesSceneOnce()
    {
        Play.Start("TheStickTomb");
        Put(Levels.TheStickTomb.Forward);
        Play.Hold(2);
        Put(Levels.TheStickTomb.Forward - 3);
        Play.Hold(2);
        Put(Levels.TheStickTomb.Forward);
        Play.Hold(2);
        Assert.Single(Play.B.activeEffects, e => e is ChangeSceneEffect);
        Play.Hold(20);
        Assert.InRange(White, 0.2f, 0.3f); // one fade, not two
        Play.Hold(50);
        Assert.Equal("SequoiaOfDreams", Scene);
        Play.Hold(120);
        Assert.Equal("SequoiaOfDreams", Scene);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
    }

    [Fact]
    public void StagAndMineCutscenes()
    {
        Play.Start("ArrivalMeadow");
        Play.Hold(150);
        Put(Levels.ArrivalMeadow.Stag);
        Play.Hold(90);
        Assert.Contains("You look distressed. Are you lost?", Texts());
        Play.Hold(200);
        Assert.Contains("I lost my friend. Have you seen him? A human?", Texts());

        Play.Start("DangerousWoods");
        Put(Levels.DangerousWoods.Mine);
        Play.Hold(90);
        Assert.Contains("The path is blocked. Damn!", Texts());
        Play.Hold(300);
        Assert.True(Play.Find("BlockedMineEntrance").GetComponent<MineEntrance>().firstTime);
        Assert.DoesNotContain("The path is blocked", Texts());
        Play.Hold(60);
        Assert.DoesNotContain("The path is blocked", Texts()); // once only
    }

    [Fact]
    public void Ticks()
    {
        Play.Start("DangerousWoods");
        var b = Play.B;
        Put(Levels.DangerousWoods.Tick1 - 1.5f);
        Until(() => b.tickCount > 0, 120);
        var tick = b.GetComponentInChildren<Tick>();
        Assert.True(tick.sticked);
        Play.Hold(30);
        float x = b.transform.position.x;
        Play.Hold(60, KeyCode.LeftArrow);
        Assert.InRange(x - b.transform.position.x, 1, 4f / (1 + b.tickCount) + 0.2f); // slowed
        int ticks = b.tickCount;
        for (int i = 0; i < 3; i++) { Play.Hold(1, KeyCode.Space); Play.Hold(60); }
        Assert.Equal(ticks - 1, b.tickCount);
        Assert.Null(tick.transform.parent);
    }

    [Fact]
    public void StickAndPlates()
    {
        Play.Start("TheStickTomb");
        var b = Play.B;
        Put(Levels.TheStickTomb.Tomb);
        Play.Hold(2);
        Play.Hold(1, KeyCode.F);
        Play.Hold(1);
        Assert.True(b.frozen);
        Until(() => b.StickPulledFromTheRock, 1200);
        Assert.False(b.frozen);
        var stick = Play.Find("Stick");
        Assert.Null(stick.transform.parent);
        Assert.True(stick.transform.position.y < 1); // fell from the tomb
        // Grab at the pickup area, then throw it by holding F for half a second onto the plate.
        Put(stick.transform.position.x - 0.5f);
        Play.Hold(2);
        Play.Hold(1, KeyCode.F);
        Play.Hold(1);
        Assert.False(b.mouthFree());
        Put(Levels.TheStickTomb.Plate - 4.7f);
        Play.Hold(2);
        Play.Hold(30, KeyCode.F);
        Play.Hold(1);
        Assert.True(b.mouthFree());
        Until(() => Cam.objectToFollow.name == "StoneDoor", 200);
        Assert.Equal(Levels.TheStickTomb.Plate, stick.transform.position.x, 0);
        Assert.True(Play.Find("PressurePlate").GetComponent<PressurePlate>().activated);
        Assert.True(b.frozen);
        Assert.True(Play.Find("SecretPlatform").activeSelf);
        Play.Hold(60);
        Assert.True(Play.Find("StoneDoor").GetComponent<BoxCollider2D>().size.y < 0.1f); // open
        // The hiding place hands the stick back.
        Play.Hold(90);
        Put(Levels.TheStickTomb.HidingPlace);
        Play.Hold(2);
        Play.Hold(1, KeyCode.F);
        Play.Hold(1);
        Assert.False(b.mouthFree());
        Assert.Same(b.transform, stick.transform.parent);
        // Balthazar standing on the plate opens the door too.
        Play.Start("TheStickTomb");
        Put(Levels.TheStickTomb.Plate, 1.2f);
        Play.Hold(60);
        Assert.True(Play.Find("SecretPlatform").activeSelf);
        Assert.Equal("StoneDoor", Cam.objectToFollow.name);
    }

    [Fact]
    public void LabyrinthEntrances()
    {
        Play.Start("SequoiaOfDreams");
        Play.Hold(90);
        Put(Levels.SequoiaOfDreams.Labyrinth1);
        Play.Hold(2);
        Play.Hold(20, KeyCode.F);
        Assert.InRange(White, 0.2f, 0.99f);
        Assert.Equal(Levels.SequoiaOfDreams.Labyrinth1, Play.B.transform.position.x, 0);
        Play.Hold(60);
        Assert.Equal(Levels.SequoiaOfDreams.Labyrinth2, Play.B.transform.position.x, 0);
        Play.Hold(120);
        Assert.True(White < 0.01f);
        Assert.False(Play.Find("LabirynthEntrance2").GetComponent<LabirynthEntrance>().entering);
    }

    [Fact]
    public void Tick_HurtOnlyByJumpsFromTheGround()
    {
        Play.Start("DangerousWoods");
        var b = Play.B;
        Put(Levels.DangerousWoods.Tick1 - 1.5f);
        Until(() => b.tickCount > 0, 120);
        var tick = b.GetComponentInChildren<Tick>();
        Play.Hold(30);
        Play.Hold(60, KeyCode.LeftArrow);
        Play.Hold(60, KeyCode.RightArrow);
        Assert.Equal(3, tick.tickHealth); // walking does not hurt it
        Play.Hold(1, KeyCode.Space);
        Play.Hold(10);
        Assert.Equal(2, tick.tickHealth);
        Assert.False(b.grounded);
        Play.Hold(1, KeyCode.Space); // in the air: no jump, no hurt
        Play.Hold(60);
        Assert.Equal(2, tick.tickHealth);
        Assert.True(tick.sticked);
    }
}
