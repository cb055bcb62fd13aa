/*
 * Drives the House level through the stub engine, frame by frame, with xUnit facts. Each fact
 * starts the scene through Play, holds keys for a set number of frames, and then checks Balthazar
 * (Play.B), Dustin, the follow camera, the cutscenes, checkpoints, death, saving or the quit menu.
 * The stub advances time by a fixed 1/60 second each frame, so frame counts map straight to game
 * time: 60 frames is one second. Saves go to balthazar.s in the working directory, and the facts
 * delete it before and after use so that one fact's file never feeds another. Probe effects record
 * the order of their hook calls so effect ticking can be checked exactly.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;
using H = Levels.House;

public class HouseTests
{
    // Records which of its hooks ran, in order.
    class Probe : Effect
    {
        public List<string> calls = new List<string>();
        public override void onApply() => calls.Add("apply");
        public override void onDuration() => calls.Add("duration");
        public override void onEnd() => calls.Add("end");
    }

    /// <summary>
    /// The ?. gives null once the thought box object is gone, which the cutscene facts use to tell
    /// that a scene has ended.
    /// </summary>
    static Text Thought(string who) => Play.Find("ThoughtBOX" + who)?.GetComponent<Text>();
    static HouseDustinMeetingBehaviour Meeting => Play.Find("MeetingCollider").GetComponent<HouseDustinMeetingBehaviour>();
    static Vector3 DustinPos => Play.Find("Dustin").transform.position;

    /// <summary>
    /// This calls the button's listeners directly, since the stub Button takes no pointer input.
    /// </summary>
    static void Click(string name) => Play.Find(name).GetComponent<Button>().onClick.Invoke();

    // Walks right until he dies (at most two seconds).
    static void WalkUntilDead()
    {
        for (int i = 0; i < 120 && !Play.B.dead; i++) Play.Hold(1, KeyCode.RightArrow);
    }

    [Fact]
    public void HouseStart()
    {
        Play.Start("House");
        var white = Play.Find("WhiteBG").GetComponent<SpriteRenderer>();
        var music = Play.Find("MusicManager").GetComponent<AudioSource>();
        // Just after the start, the scene is covered in white and the music is almost silent; both
        // fade over the next two seconds.
        Assert.True(white.color.a > 0.9f && music.volume < 0.1f);
        // pb gets half a second of duration and pd gets none, so after 120 frames pb has ended
        // while pd is still ticking.
        var pb = new Probe(); pb.setDuration(0.5f);
        var pd = new Probe();
        Play.B.applyEffect(pb);
        Play.Find("Dustin").GetComponent<Dustin>().applyEffect(pd);
        Play.Hold(60);
        Assert.InRange(music.volume, 0.5f, 0.7f); // 0.01 a frame, from the House's script alone
        Play.Hold(60);
        Assert.True(white.color.a <= 0f);
        Assert.True(music.volume >= 0.99f);
        // GameLoop ticked both mobs' effects: the timed one ended and was dropped, the other runs on.
        Assert.Equal("end", pb.calls[^1]);
        Assert.DoesNotContain(pb, Play.B.activeEffects);
        // pd got one apply and then one duration call on each of the 120 frames, so its call count
        // minus the apply is 120.
        Assert.Equal(120, pd.calls.Count - 1);
    }

    [Fact]
    public void WalkJumpFallCamera()
    {
        Play.Start("House");
        // From x 12, one second of right arrow carries him to about 16, past the camera's bound of
        // 15.
        Put(12);
        var cam = Play.Find("MainCamera").GetComponent<FollowPlayerCamera>();
        cam.constrainXmax = 15;
        Play.Hold(60, KeyCode.RightArrow);
        Assert.InRange(Play.B.transform.position.x, 15.5f, 16.5f);
        Assert.True(Play.B.grounded);
        // One frame of Space starts the jump; 15 frames later he must be more than a unit above
        // standing height and airborne, and 60 more must land him within 0.05 of it.
        Play.Hold(1, KeyCode.Space);
        Play.Hold(15);
        Assert.True(Play.B.transform.position.y > Levels.Stand + 1f);
        Assert.False(Play.B.grounded);
        Play.Hold(60);
        Assert.True(Play.B.grounded);
        Assert.InRange(Play.B.transform.position.y, Levels.Stand - 0.05f, Levels.Stand + 0.05f);
        // The camera has come to Balthazar but stops at its right bound, and stays above ground level.
        var c = cam.transform.position;
        Assert.InRange(c.x, 14.5f, 15f);
        Assert.Equal(Play.Loop.groundLevel, c.y, 2);
        // Raising the bound lets the camera catch up over two seconds, until its x matches his to
        // one decimal place.
        cam.constrainXmax = 100;
        Play.Hold(120);
        Assert.Equal(Play.B.transform.position.x, cam.transform.position.x, 1);
    }

    [Fact]
    public void DustinCutscenes()
    {
        Play.Start("House");
        // Half a second of walking right reaches the meeting collider; five idle frames later the
        // first scene has frozen him and has typed out only part of Dustin's line.
        Play.Hold(30, KeyCode.RightArrow);
        Play.Hold(5);
        string first = "Balthazar! Goooooooood boy!";
        Assert.True(Play.B.frozen);
        Assert.InRange(Thought("Dustin").text.Length, 1, first.Length - 1);
        // One more second completes the line.
        Play.Hold(60);
        Assert.Equal(first, Thought("Dustin").text);
        // Half a second of Space ends the scene; 70 frames later the thought box is gone, Dustin
        // stands at his first destination and the counter reads 1.
        Play.Hold(30, KeyCode.Space);
        Play.Hold(70);
        Assert.Null(Thought("Dustin"));
        Assert.Equal(new Vector3(H.Destinations[0], 1.5f, 0), DustinPos);
        Assert.False(Play.B.frozen);
        Assert.Equal(1, Meeting.whichScene);
        // The follow camera has zoomed back out to where it started.
        Assert.Equal(-10f, Cam.transform.position.z, 1);
        // Walk on to him: the second scene plays once he stands there.
        Play.Hold(130, KeyCode.RightArrow);
        Play.Hold(30);
        Assert.Equal(2, Meeting.whichScene);
        Assert.IsType<MovingPlatformsScene>(Meeting.activeScene);
        Assert.NotNull(Thought("Dustin"));
        // Standing well inside Dustin as the scene ends (as after a landing on him): the next scene
        // waits until Dustin has floated on and Balthazar reaches him there.
        Put(H.Destinations[0]);
        Play.Hold(30, KeyCode.Space);
        // The counter stays at 2 and no thought box shows, because no new scene starts while
        // Balthazar is left at the first destination.
        Play.Hold(150);
        Assert.Equal(2, Meeting.whichScene);
        Assert.Null(Thought("Dustin"));
        Assert.Equal(new Vector3(H.Destinations[1], 1.5f, 0), DustinPos);
    }

    [Fact]
    public void CheckpointPeeAndRespawn()
    {
        Play.Start("House");
        // Removing an old save makes the File.Exists check below prove that this checkpoint wrote
        // the file.
        File.Delete("balthazar.s");
        Put(H.Hydrant1);
        Play.Hold(5);
        Assert.True(Play.B.atCheckpoint);
        // One frame of F at the hydrant takes the checkpoint, makes it the loop's lastCheckPoint,
        // shows the well-done sprite and saves the game.
        Play.Hold(1, KeyCode.F);
        Play.Hold(10);
        var hydrant = Play.Find("Hydrant1").GetComponent<Checkpoint>();
        Assert.True(hydrant.checkPoint);
        Assert.Same(hydrant, Play.Loop.lastCheckPoint);
        Assert.True(Play.Find("WellDoneSprite").GetComponent<SpriteRenderer>().enabled);
        Assert.True(File.Exists("balthazar.s"));
        File.Delete("balthazar.s");
        // Die at the chocolate: he comes back at the hydrant.
        Play.Hold(60);
        Put(H.Chocolate - 1.5f);
        WalkUntilDead();
        Assert.True(Play.B.dead);
        // Ninety frames cover the respawn delay, and he comes back at the hydrant's x rather than
        // at the level start.
        Play.Hold(90);
        Assert.False(Play.B.dead);
        Assert.Equal(H.Hydrant1, Play.B.transform.position.x, 1);
    }

    [Fact]
    public void DeathAndRespawn()
    {
        Play.Start("House");
        var retry = Play.Find("RetrySprite").GetComponent<SpriteRenderer>();
        // Hazard: the chocolate block.
        Put(H.Chocolate - 1.5f);
        WalkUntilDead();
        Assert.True(Play.B.dead);
        Assert.True(retry.enabled);
        Assert.True(Play.B.frozenControls);
        // The right arrow is held on purpose: with frozen controls it must not cancel the
        // knockback.
        Play.Hold(3, KeyCode.RightArrow);
        // Knocked back away from it and up.
        Assert.True(Play.B.r.velocity.x < -4f);
        Assert.True(Play.B.transform.position.y > Levels.Stand + 0.05f);
        // After 70 more frames he is alive, the retry sprite is hidden and he stands exactly at
        // respawnlocation.
        Play.Hold(70);
        Assert.False(Play.B.dead);
        Assert.False(retry.enabled);
        Assert.Equal(Play.Loop.respawnlocation, Play.B.transform.position);
        // Enemy: the cat attacks him.
        Put(H.Cat - 2.5f);
        WalkUntilDead();
        Assert.True(Play.B.dead);
        Assert.True(retry.enabled);
        Play.Hold(3);
        Assert.True(Play.B.r.velocity.x < -4f);
        Play.Hold(70);
        Assert.False(Play.B.dead);
        Assert.Equal(Play.Loop.respawnlocation, Play.B.transform.position);
    }

    [Fact]
    public void SaveAndLoad()
    {
        Play.Start("House");
        File.Delete("balthazar.s");
        // This state (Dustin at his second destination, scene 13 and the cat boss defeated) must
        // come back from the save file after a full reset.
        Play.Find("Dustin").transform.position = new Vector3(H.Destinations[1], 1.5f, 0);
        Meeting.whichScene = 13; // past the final scene
        Play.Find("LinuxTheFatCat").GetComponent<CatBoss>().defeated = true;
        Put(H.Hydrant1);
        Play.Hold(5);
        Play.Hold(1, KeyCode.F);
        Assert.True(File.Exists("balthazar.s"));
        try
        {
            // Reset wipes every object and every scene and prefab registration in the stub, so the
            // level is registered again before StartLevel, with true, loads it.
            Host.Reset();
            Levels.Register();
            Assert.True(Program.StartLevel("House", true));
            // One frame runs the new scene's Start methods before the checks.
            Host.RunFrames(1);
            var hp = Play.Find("Hydrant1").transform.position;
            Assert.Equal(hp, Play.B.transform.position);
            Assert.Equal(new Vector3(H.Destinations[1], 1.5f, 0), DustinPos);
            Assert.Equal(13, Meeting.whichScene);
            Assert.Null(Play.Find("LinuxTheFatCat"));
            Assert.Equal("House", SceneManager.GetActiveScene().name);
            // Standing by Dustin with no scene left plays nothing.
            Put(H.Destinations[1]);
            Play.Hold(30);
            Assert.False(Meeting.scenePlaying);
            // A second save, with the boss already removed, keeps the defeat.
            Play.Hold(1, KeyCode.Escape);
            Click("QuitYes");
            // The raw file text is searched, so this check depends on the serialized field being
            // named bossDefeated.
            Assert.Contains("\"bossDefeated\":true", File.ReadAllText("balthazar.s"));
            Host.Reset();
            Levels.Register();
            Assert.True(Program.StartLevel("House", true));
            Host.RunFrames(1);
            Assert.Null(Play.Find("LinuxTheFatCat"));
        }
        finally { File.Delete("balthazar.s"); }
    }

    [Fact]
    public void QuitMenu()
    {
        Play.Start("House");
        File.Delete("balthazar.s");
        Put(12);
        var text = Play.Find("QuitText").GetComponent<Text>();
        Assert.False(text.enabled);
        // Escape opens the menu and sets timeScale to 0, so the 30 frames of right arrow that
        // follow advance no time and leave him at x 12.
        Play.Hold(1, KeyCode.Escape);
        Assert.True(text.enabled && Play.Find("QuitNo").GetComponent<Button>().enabled);
        Assert.Equal(0f, Time.timeScale);
        Play.Hold(30, KeyCode.RightArrow);
        Assert.Equal(12f, Play.B.transform.position.x, 2);
        // QuitNo hides the menu and sets timeScale back to 1.
        Click("QuitNo");
        Assert.False(text.enabled);
        Assert.Equal(1f, Time.timeScale);
        Play.Hold(1, KeyCode.Escape);
        Assert.True(text.enabled);
        // QuitYes both saves and asks the host to quit; the file is removed in the finally block.
        Click("QuitYes");
        try
        {
            Assert.True(Host.QuitRequested);
            Assert.True(File.Exists("balthazar.s"));
        }
        finally { File.Delete("balthazar.s"); }
    }

    [Fact]
    public void EffectTickTiming()
    {
        Play.Start("House");
        var timed = new Probe(); timed.setDuration(0.04f);
        var forever = new Probe();
        Play.B.applyEffect(timed);
        Play.B.applyEffect(forever);
        // The apply and the first onDuration both come in the first frame after applyEffect.
        Play.Hold(1);
        Assert.Equal(new[] { "apply", "duration" }, timed.calls);
        // On the second tick, 0.04 - 2/60 ≈ 0.0067 is still left, so the effect stays listed.
        Play.Hold(1);
        Assert.Equal(new[] { "apply", "duration", "duration" }, timed.calls);
        Assert.Contains(timed, Play.B.activeEffects);
        // 0.04 - 3/60 < 0: onEnd on the third tick, once, then dropped.
        Play.Hold(5);
        Assert.Equal(new[] { "apply", "duration", "duration", "end" }, timed.calls);
        Assert.DoesNotContain(timed, Play.B.activeEffects);
        // Five seconds later, the effect with no duration has still been applied only once, has
        // never ended and is still listed.
        Play.Hold(300);
        Assert.Single(forever.calls.FindAll(c => c == "apply"));
        Assert.DoesNotContain("end", forever.calls);
        Assert.Contains(forever, Play.B.activeEffects);
    }

    [Fact]
    public void CutsceneShortSpaceDoesNotSkip()
    {
        Play.Start("House");
        Play.Hold(30, KeyCode.RightArrow);
        Play.Hold(5);
        // Ten frames of Space, a third of the 30 that end a scene in DustinCutscenes, leave the
        // scene running, Balthazar frozen and Dustin at his starting x.
        Play.Hold(10, KeyCode.Space);
        Play.Hold(60);
        Assert.False(Meeting.activeScene.sceneEnded);
        Assert.True(Play.B.frozen);
        Assert.Equal("Balthazar! Goooooooood boy!", Thought("Dustin").text);
        Assert.Equal(H.Dustin, DustinPos.x);
    }

    [Fact]
    public void PeeOnlyOnUntakenCheckpoint()
    {
        Play.Start("House");
        File.Delete("balthazar.s");
        Put(H.Hydrant1);
        Play.Hold(5);
        Play.Hold(1, KeyCode.F);
        File.Delete("balthazar.s");
        // Past the one-second freeze, still at the hydrant: F does nothing more.
        Play.Hold(70);
        Assert.True(Play.B.atCheckpoint);
        // A second F press at the already taken hydrant neither saves nor freezes him.
        Play.Hold(1, KeyCode.F);
        Play.Hold(1);
        bool saved = File.Exists("balthazar.s");
        File.Delete("balthazar.s");
        Assert.False(saved);
        Assert.False(Play.B.frozen);
    }

    [Fact]
    public void LoadWithoutSaveFileThrows()
    {
        Play.Start("House");
        File.Delete("balthazar.s");
        var l = new GameObject("Loader").AddComponent<LoadGameData>();
        // load throws when balthazar.s is missing, while Program.Load reports the same case as
        // false.
        Assert.Throws<FileNotFoundException>(() => l.load());
        Assert.False(Program.Load());
    }

    [Fact]
    public void SaveWithoutCheckpointUsesRespawnLocation()
    {
        Play.Start("House");
        // With no checkpoint taken, the save must hold respawnlocation (42, 2) rather than his
        // current x of 12, and Dustin's x still at H.Dustin.
        Play.Loop.respawnlocation = new Vector3(42, 2, 0);
        Put(12);
        Play.Loop.saveGame();
        try
        {
            var l = new GameObject("Loader").AddComponent<LoadGameData>();
            l.load();
            Assert.Equal((42f, 2f), (l.b.bposx, l.b.bposy));
            Assert.Equal(H.Dustin, l.b.dx);
        }
        finally { File.Delete("balthazar.s"); }
        // The temporary LoadGameData it made is gone.
        Play.Hold(1);
        Assert.Null(Play.Find("LoadGameData"));
    }
}
