/*
 * Runs xunit scenarios against the Unity game through the static Play helper: each test loads a
 * scene with Play.Start, advances it with Play.Hold (optionally with a key held), moves the player
 * with Put or the ship with Fly, then asserts on components found by name. The expected numbers
 * treat one held frame as 1/60 s, as the launch arithmetic in SpaceFlight shows. The accessors
 * look objects up again on every use, so they stay valid after a scene load. Tests that reach a
 * checkpoint end with DeleteSave.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CalleTix;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The late forest levels, space and the designer's tools.</summary>
public class LateLevelTests
{
    /// <summary>
    /// Looked up by name on every access, so after a scene load or respawn these return whatever
    /// SpaceBalthazar the current scene holds.
    /// </summary>
    static SpaceBalthazar SB => Play.Find("SpaceBalthazar").GetComponent<SpaceBalthazar>();
    static Rigidbody2D SBody => Play.Find("SpaceBalthazar").GetComponent<Rigidbody2D>();
    /// <summary>
    /// Half of what Cam.calculateFrustrumHeight gives for distance 10; the camera-bound
    /// expectations below add or subtract it from world heights.
    /// </summary>
    static float FrustumHalf => Cam.calculateFrustrumHeight(10) / 2;

    /// <summary>
    /// Teleports the ship with z 0 and sets its velocity directly, so each SpaceObjects section
    /// starts from a known position and speed.
    /// </summary>
    static void Fly(Vector2 at, Vector2 v)
    {
        SB.transform.position = new Vector3(at.x, at.y, 0);
        SBody.velocity = v;
    }

    /// <summary>
    /// Enumerating a Transform yields only its direct children; First throws if none has that name.
    /// </summary>
    static SpriteRenderer Child(string parent, string name) =>
        Play.Find(parent).transform.Cast<Transform>().First(t => t.name == name).GetComponent<SpriteRenderer>();

    /// <summary>
    /// Removes the file that reaching a checkpoint writes (asserted in SpaceObjects), so a test
    /// does not leave it behind.
    /// </summary>
    static void DeleteSave() { if (File.Exists("balthazar.s")) File.Delete("balthazar.s"); }

    [Fact]
    public void Sausage()
    {
        Play.Start("SequoiaOfDreams");
        Play.Hold(90);
        Put(Levels.SequoiaOfDreams.Sausage);
        Play.Hold(5);
        // Standing at the sausage shows its tooltip child; the F press on the next line eats it.
        Assert.True(Child("SausageSpot", "ToolTip").enabled);
        Play.Hold(1, KeyCode.F);
        Play.Hold(1);
        Assert.True(Play.B.fearless);
        // While fearless the player sits on the InvinciblePlayer layer and the sausage is hidden;
        // 200 frames later both return and eaten is false again.
        Assert.Equal(LayerMask.NameToLayer("InvinciblePlayer"), Play.B.gameObject.layer);
        Assert.False(Shown("Sausage"));
        Assert.True(Play.Find("SausageParticleSystem").GetComponent<ParticleSystem>().isPlaying);
        Play.Hold(200);
        Assert.False(Play.B.fearless);
        Assert.Equal(LayerMask.NameToLayer("Player"), Play.B.gameObject.layer);
        Assert.True(Shown("Sausage"));
        Assert.False(Play.Find("SausageSpot").GetComponent<SausageScript>().eaten);
    }

    [Fact]
    public void GreatTreeAndTrunkCheckpointsRaiseCameraBounds()
    {
        Play.Start("SequoiaOfDreams");
        Play.Hold(90);
        var tree = Play.Find("GreatTree");
        // Expected bound is the tree's y plus half the frustum, minus 1: a tree at y 20 with a
        // half-frustum of 5 gives 24.
        float bound = tree.transform.position.y + FrustumHalf - 1;
        // Ground level starts more than a unit below the bound, so the later equalities prove the
        // tree raised it.
        Assert.True(Play.Loop.groundLevel < bound - 1);
        Assert.Equal(Play.Loop.groundLevel, Cam.transform.position.y, 1);
        Put(Levels.SequoiaOfDreams.GreatTree);
        Play.Hold(5);
        Play.Hold(1, KeyCode.F);
        Play.Hold(150);
        // Activating the tree sets both the camera's lower limit and the loop's ground level to
        // that same value.
        Assert.Equal(bound, Cam.constrainYmin, 3);
        Assert.Equal(bound, Play.Loop.groundLevel, 3);
        // He stands below the bound, so the camera rests on it.
        Assert.Equal(bound, Cam.transform.position.y, 1);
        Assert.Same(Play.B.gameObject, Cam.objectToFollow);

        // The trunk checkpoint: after a death the cloud (and the ground level it sets) restarts from it.
        Play.Start("TreeTrunkRush");
        Play.Hold(5);
        var trunk = Play.Find("TrunkCheckpoint");
        Put(Levels.TreeTrunkRush.TrunkCheckpoint, 3.9f);
        Play.Hold(5);
        Play.Hold(1, KeyCode.F);
        // The trunk must be lastCheckPoint before the death, because the respawn places the cloud
        // and ground level from the checkpoint.
        Assert.Same(trunk.GetComponent<Checkpoint>(), Play.Loop.lastCheckPoint);
        Play.B.die(1);
        Assert.True(Until(() => !Play.B.dead, 90));
        Play.Hold(1);
        // Trunk y plus 5 minus 7, then the same minus-half-frustum-plus-4 offset that
        // TreeTrunkRush applies to the camera anchor.
        float ground = trunk.transform.position.y + 5 - 7 - FrustumHalf + 4;
        Assert.Equal(ground, Play.Loop.groundLevel, 1);
        // The camera may sit above ground level but must not drop below it beyond a 0.01
        // tolerance.
        Assert.True(Cam.transform.position.y >= Play.Loop.groundLevel - 0.01f);
        DeleteSave();
    }

    [Fact]
    public void TreeTrunkRush()
    {
        Play.Start("TreeTrunkRush");
        var cloud = Play.Find("EvilCloud").GetComponent<EvilCloud>();
        Play.Hold(2);
        // Sampled after two frames as the baseline; over the next 120 frames the cloud must
        // descend more than a unit and speed up.
        float y0 = cloud.transform.position.y, s0 = cloud.speed;
        Play.Hold(120);
        Assert.True(cloud.transform.position.y < y0 - 1);
        Assert.True(cloud.speed > s0);
        float anchor = Play.Find("EvilCloudCameraAnchor").transform.position.y;
        // Ground level follows EvilCloudCameraAnchor: anchor y minus half the frustum plus 4.
        Assert.Equal(anchor - FrustumHalf + 4, Play.Loop.groundLevel, 1);
        Assert.True(Cam.transform.position.y >= Play.Loop.groundLevel - 0.01f);

        // The cloud comes down on him: he dies, respawns, and the cloud goes back up.
        cloud.transform.position = new Vector3(25, 1.6f, 0);
        Play.Hold(3);
        Assert.True(Play.B.dead);
        Assert.True(Shown("RetrySprite"));
        Play.Hold(70);
        Assert.False(Play.B.dead);
        // After the 70-frame respawn he is back at the level's Start x, and the cloud has been
        // moved above y 5.
        Assert.Equal(Levels.TreeTrunkRush.Start, Play.B.transform.position.x, 1);
        Assert.True(cloud.transform.position.y > 5);
    }

    [Fact]
    public void Telescope()
    {
        Play.Start("SpaceShipThicket");
        Play.Hold(60);
        // F at the telescope freezes the player and hands the camera to SpaceFrisbee while the
        // frame, star and particles show.
        Put(Levels.SpaceShipThicket.Telescope);
        Play.Hold(5);
        Play.Hold(1, KeyCode.F);
        Play.Hold(1);
        var stars = Play.Find("FrisbeeParticleSystem").GetComponent<ParticleSystem>();
        Assert.True(Play.B.frozen);
        Assert.Equal("SpaceFrisbee", Cam.objectToFollow.name);
        Assert.True(stars.isPlaying);
        Assert.True(Shown("TelescopeFrame") && Shown("TelescopeStar"));
        // One Right press switches the view to SpaceRocket at camera height 80, with the rocket
        // sprite actually rendered.
        Play.Hold(1, KeyCode.RightArrow);
        Assert.Equal("SpaceRocket", Cam.objectToFollow.name);
        Assert.Equal(80, Cam.transform.position.y, 1);
        Assert.True(Play.Find("SpaceRocket").GetComponent<SpriteRenderer>().isVisible);
        // By 200 frames the star particles have stopped; F then restores control and camera and
        // hides the frame.
        Play.Hold(200);
        Assert.False(stars.isPlaying);
        Play.Hold(1, KeyCode.F);
        Assert.False(Play.B.frozen);
        Assert.Same(Play.B.gameObject, Cam.objectToFollow);
        Assert.False(Shown("TelescopeFrame"));
        // A second look shows no stars.
        Play.Hold(1);
        // Stars play only on the first look: a second F shows the frisbee again but the particles
        // stay stopped.
        Play.Hold(1, KeyCode.F);
        Play.Hold(1);
        Assert.Equal("SpaceFrisbee", Cam.objectToFollow.name);
        Assert.False(stars.isPlaying);
    }

    [Fact]
    public void SpaceShip()
    {
        Play.Start("SpaceShipThicket");
        Play.Hold(60);
        // From 1.3 units left of the ship, F freezes controls and within 120 frames he reaches the
        // ship's x and his sprite is hidden.
        Put(Levels.SpaceShipThicket.SpaceShip - 1.3f);
        Play.Hold(5);
        Play.Hold(1, KeyCode.F);
        Play.Hold(1);
        Assert.True(Play.B.frozenControls);
        Play.Hold(120);
        Assert.Equal(Levels.SpaceShipThicket.SpaceShip, Play.B.transform.position.x, 1);
        Assert.False(Play.B.GetComponent<SpriteRenderer>().enabled);
        // 200 frames later the fire plays and the ship is above y 2.5; the scene then must become
        // AsteroidBork within 600 frames.
        Play.Hold(200);
        Assert.True(Play.Find("FireSystem").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Play.Find("SpaceShip").transform.position.y > 2.5f);
        Assert.True(Until(() => SceneManager.GetActiveScene().name == "AsteroidBork", 600));
        Play.Hold(10);
        Assert.NotNull(Play.Find("SpaceBalthazar"));
    }

    [Fact]
    public void SpaceFlight()
    {
        Play.Start("AsteroidBork");
        // Fuel: touching the canister fills the tank.
        Fly(Levels.AsteroidBork.Fuel, Vector2.zero);
        // Three frames at the canister set fuel and show UIFuel; the launch below uses it up.
        Play.Hold(3);
        Assert.True(SB.fuel);
        Assert.True(Shown("UIFuel"));
        Fly(Levels.AsteroidBork.Start, Vector2.zero);
        // Aim: 90 frames of Right turn the aim 180 degrees, straight down.
        Play.Hold(90, KeyCode.RightArrow);
        // 180 degrees in 90 frames is 2 degrees a frame, and ending straight down means the aim
        // started straight up.
        Assert.Equal(0, SB.dirVector.x, 2);
        Assert.Equal(-1, SB.dirVector.y, 2);
        Play.Hold(30, KeyCode.Space);
        Assert.True(Shown("ForceGauge"));
        float charge = SB.launchTime;
        // 30 frames at 1/60 s each charge launchTime to 0.5, and the gauge's x scale mirrors the
        // charge.
        Assert.Equal(0.5f, charge, 1);
        Assert.Equal(charge, Play.Find("GaugeFill").transform.localScale.x, 3);
        Play.Hold(1);
        Assert.False(Shown("ForceGauge"));
        // Counts one frame more than launchTime showed, (0.5 + 1/60) × spaceSpeed × fuelSpeed,
        // negative because the aim points down; the launch also empties fuel.
        Assert.Equal(-(charge + 1 / 60f) * SB.spaceSpeed * SB.fuelSpeed, SBody.velocity.y, 2);
        Assert.False(SB.fuel);
        Assert.False(Shown("UIFuel"));
        // Past the bottom bound (Ymin - 7) he dies, then respawns at the start, still.
        Assert.True(Until(() => SB.dead, 600));
        // He must already be below Ymin - 7 when dead first turns true.
        Assert.True(SB.transform.position.y < Levels.AsteroidBork.Ymin - 7);
        Assert.True(Shown("RetrySprite"));
        Play.Hold(70);
        Assert.False(SB.dead);
        Assert.False(Shown("RetrySprite"));
        // Respawn resets y to 0 and the velocity to exactly zero.
        Assert.Equal(0, SB.transform.position.y, 1);
        Assert.Equal(Vector2.zero, SBody.velocity);
    }

    [Fact]
    public void SpaceObjects()
    {
        Play.Start("AsteroidBork");
        // Gravity: inside the planet's field he is pulled towards it.
        Fly(Levels.AsteroidBork.Planet + new Vector2(0, -3), Vector2.zero);
        Play.Hold(10);
        Assert.True(SBody.velocity.y > 0.05f);
        // The duck turns his velocity a quarter turn.
        Fly(Levels.AsteroidBork.Duck + new Vector2(-2, 0), Vector2.zero);
        Play.Hold(2);
        // Set after two frames at the duck; 30 frames later rightward 3 has become upward 3, a
        // counterclockwise quarter turn at the same speed.
        SBody.velocity = new Vector2(3, 0);
        Play.Hold(30);
        Assert.Equal(0, SBody.velocity.x, 2);
        Assert.Equal(3, SBody.velocity.y, 2);
        // The giant hot dog stops him.
        Fly(Levels.AsteroidBork.HotDog + new Vector2(0, -2), new Vector2(0, 3));
        Play.Hold(30);
        Assert.Equal(Vector2.zero, SBody.velocity);
        // The spiky asteroid kills him.
        Fly(Levels.AsteroidBork.Asteroid + new Vector2(2, 0), new Vector2(-3, 0));
        Play.Hold(20);
        Assert.True(SB.dead);
        // The 70-frame wait lets the respawn complete, so dead is false before the next section
        // teleports him.
        Play.Hold(70);
        Assert.False(SB.dead);
        // Lajka's meeting: he is held and the dogs talk.
        Fly(Levels.AsteroidBork.Lajka, Vector2.zero);
        // After 90 frames at Lajka, controls are frozen and the thought box text begins with Whoa.
        Play.Hold(90);
        Assert.True(SB.frozenControls);
        var said = Play.Find("ThoughtBOXSpaceBalthazar").GetComponent<Text>();
        Assert.True(said.enabled);
        Assert.StartsWith("Whoa", said.text);
        // The dog hut: a checkpoint that moves the respawn point and the camera bounds.
        Fly(Levels.AsteroidBork.DogHut + new Vector2(-2, 0), new Vector2(3, 0));
        // Flying into the hut at 3 stops him and marks it checked; it sets respawn (40, 0, 0), the
        // camera window 40..70 by -5..5, and writes the save.
        Play.Hold(30);
        Assert.Equal(Vector2.zero, SBody.velocity);
        Assert.True(Shown("HutChecked"));
        Assert.Equal(new Vector3(40, 0, 0), Play.Loop.respawnlocation);
        Assert.Equal(40, Cam.constrainXmin);
        Assert.Equal(70, Cam.constrainXmax);
        Assert.Equal(-5, Cam.constrainYmin);
        Assert.Equal(5, Cam.constrainYmax);
        Assert.True(File.Exists("balthazar.s"));
        DeleteSave();
    }

    [Fact]
    public void ControllerDetectionAndDebugFlight()
    {
        foreach (var level in Levels.Names)
        {
            // Checked right after loading, before any key is held; the level name is the assertion
            // message.
            Play.Start(level);
            var ic = Play.Find("InputControl").GetComponent<InputControl>();
            Assert.True(ic.keyboardUsed, level);
            Assert.False(ic.controllerUsed, level);
        }

        Play.Start("House");
        Play.Hold(30);
        // A FlyingBalthazar built at runtime on an object that already has a SpriteRenderer; the F
        // press gives it the camera and freezes Play.B.
        var flyer = new GameObject("Flyer");
        flyer.AddComponent<SpriteRenderer>();
        flyer.transform.position = new Vector3(30, 3, 0);
        flyer.AddComponent<FlyingBalthazar>();
        Play.Hold(1, KeyCode.F);
        Assert.Same(flyer, Cam.objectToFollow);
        Assert.True(Play.B.frozen);
        Vector3 p = flyer.transform.position;
        Play.Hold(30, KeyCode.RightArrow);
        Play.Hold(10, KeyCode.UpArrow);
        // Both axes move 0.1 a frame: 30 frames of Right add 3 to x, 10 frames of Up add 1 to y,
        // and facing right leaves flipX false.
        Assert.Equal(p.x + 3, flyer.transform.position.x, 2);
        Assert.Equal(p.y + 1, flyer.transform.position.y, 2);
        Assert.False(flyer.GetComponent<SpriteRenderer>().flipX);
        Play.Hold(1, KeyCode.LeftArrow);
        // One Left frame flips the sprite; 60 idle frames later the camera x matches the flyer to
        // one decimal.
        Assert.True(flyer.GetComponent<SpriteRenderer>().flipX);
        Play.Hold(60);
        Assert.Equal(flyer.transform.position.x, Cam.transform.position.x, 1);
    }

    [Fact]
    public void BaseUIGenerators()
    {
        Play.Start("House");
        var ui = Play.Find("UI").GetComponent<BaseUI>();

        // Without a target it creates a child of UICanvas with text Test!, font size 40 and a
        // 120-wide texture whose centre (60, 20) has alpha 0.5.
        var caption = ui.generateBackground(120, 40);
        Assert.Same(Play.Find("UICanvas").transform, caption.transform.parent);
        Assert.Equal("Test!", caption.GetComponent<Text>().text);
        Assert.Equal(40, caption.GetComponent<Text>().fontSize);
        var tex = caption.GetComponent<SpriteRenderer>().sprite.texture;
        Assert.Equal(120, tex.width);
        Assert.Equal(0.5f, tex.GetPixel(60, 20).a, 2);

        var plain = new GameObject("Plain");
        plain.AddComponent<RectTransform>();
        plain.AddComponent<SpriteRenderer>();
        // With a target it sizes the RectTransform, sets sortingOrder 250, and even the corner
        // pixel has alpha 0.5, unlike the bordered version.
        ui.generateBackground(50, 30, plain);
        Assert.Equal(new Vector2(50, 30), plain.GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(250, plain.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(0.5f, plain.GetComponent<SpriteRenderer>().sprite.texture.GetPixel(0, 0).a, 2);

        // The bordered version makes corner pixel (0, 0) opaque while the centre (25, 15) stays at
        // 0.5.
        ui.generateBackgroundWithBorder(50, 30, plain);
        var bt = plain.GetComponent<SpriteRenderer>().sprite.texture;
        Assert.Equal(1f, bt.GetPixel(0, 0).a, 2);
        Assert.Equal(0.5f, bt.GetPixel(25, 15).a, 2);

        // generateText parents to Canvas, not UICanvas, uses font size 30, and its texture is
        // white at edge pixel (0, 10) and black at the centre (50, 25).
        var box = ui.generateText(100, 50);
        Assert.Same(Play.Find("Canvas").transform, box.transform.parent);
        Assert.Equal(30, box.GetComponent<Text>().fontSize);
        var t = box.GetComponent<SpriteRenderer>().sprite.texture;
        Assert.Equal(Color.white, t.GetPixel(0, 10));
        Assert.Equal(Color.black, t.GetPixel(50, 25));

        // makeVisible pulls a box hanging off the left edge back on screen.
        var rt = box.GetComponent<RectTransform>();
        rt.anchoredPosition = Vector2.zero;
        float x0 = rt.localPosition.x;
        // The private static makeVisible is invoked by reflection; the expected shift of 50 is
        // half the box's 100-unit width.
        typeof(BaseUI).GetMethod("makeVisible", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { box });
        Assert.Equal(x0 + 50, rt.localPosition.x, 2);

        // pulsate scales within 0.8..1.2 and tints towards red.
        Play.Hold(7);
        typeof(BaseUI).GetMethod("pulsateTextElement", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ui, new object[] { box });
        float s = box.transform.localScale.x;
        Assert.InRange(s, 0.8f, 1.2f);
        Assert.NotEqual(1f, s);
        var c = box.GetComponent<Text>().color;
        Assert.Equal(1f, c.r);
        Assert.Equal(c.g, c.b);
        Assert.True(c.g < 1f);
    }

    [Fact]
    public void LaunchChargeIsCappedAtMaxLaunchTime()
    {
        Play.Start("AsteroidBork");
        // 120 frames would be 2 s of charge, but launchTime stops within 0.02, about one frame, of
        // maxLaunchTime and the gauge reaches x scale 1.
        Play.Hold(120, KeyCode.Space);
        Assert.InRange(SB.launchTime, SB.maxLaunchTime, SB.maxLaunchTime + 0.02f);
        Assert.InRange(Play.Find("GaugeFill").transform.localScale.x, 1f, 1.02f);
        // Release launches upward at about 3 and resets launchTime to zero.
        Play.Hold(1);
        Assert.InRange(SBody.velocity.y, 3f, 3.06f);
        Assert.Equal(0, SB.launchTime);
        // The next launch charges from zero again and adds to the velocity.
        Play.Hold(15, KeyCode.Space);
        Play.Hold(1);
        Assert.InRange(SBody.velocity.y, 3.6f, 3.8f);
    }

    [Fact]
    public void SausageNotEatenAgainWhileFearless()
    {
        Play.Start("SequoiaOfDreams");
        Play.Hold(90);
        var sausage = Play.Find("SausageSpot").GetComponent<SausageScript>();
        // A 0.5 s respawnTime brings the sausage back while the fearless effect still runs, the
        // case this test needs.
        sausage.respawnTime = 0.5f;
        Put(Levels.SequoiaOfDreams.Sausage);
        Play.Hold(5);
        Play.Hold(1, KeyCode.F);
        Play.Hold(60);
        Assert.False(sausage.eaten);
        Assert.True(Play.B.fearless);
        // Back at the sausage while fearless: no prompt and F does nothing.
        Put(Levels.SequoiaOfDreams.Sausage + 3);
        Play.Hold(5);
        Put(Levels.SequoiaOfDreams.Sausage);
        Play.Hold(5);
        Assert.False(Child("SausageSpot", "ToolTip").enabled);
        Play.Hold(1, KeyCode.F);
        Assert.False(sausage.eaten);
        Assert.Single(Play.B.activeEffects, e => e.GetType().Name == "SausageEatenEffect");
        // Once the effect is over it can be eaten again.
        Play.Hold(150);
        Assert.False(Play.B.fearless);
        Put(Levels.SequoiaOfDreams.Sausage + 3);
        Play.Hold(5);
        Put(Levels.SequoiaOfDreams.Sausage);
        Play.Hold(5);
        Play.Hold(1, KeyCode.F);
        Play.Hold(1);
        Assert.True(sausage.eaten);
        Assert.True(Play.B.fearless);
    }

    [Fact]
    public void EvilCloudRepositionsFromLastCheckpointOrRespawnPoint()
    {
        Play.Start("TreeTrunkRush");
        var cloud = Play.Find("EvilCloud").GetComponent<EvilCloud>();
        Play.Hold(5);
        // No checkpoint: respawn point y + respawnHeight, and it waits while he is dead.
        Play.B.die(1);
        Assert.True(Until(() => !Play.B.dead, 90));
        Assert.Equal(Play.Loop.respawnlocation.y + cloud.respawnHeight, cloud.transform.position.y, 1);
        // With a checkpoint: its y + respawnHeight.
        var trunk = Play.Find("TrunkCheckpoint").GetComponent<Checkpoint>();
        // Setting lastCheckPoint directly skips walking to the trunk; the cloud then uses the
        // trunk's y instead.
        Play.Loop.lastCheckPoint = trunk;
        Play.B.die(1);
        Assert.True(Until(() => !Play.B.dead, 90));
        Assert.Equal(trunk.transform.position.y + cloud.respawnHeight, cloud.transform.position.y, 1);
        // Speed rises as the cloud sits lower: 0.010 plus 0.001 per 20 units below 200, so at y
        // 100 it is 0.010 + 5 × 0.001 = 0.015.
        Assert.Equal(0.010f + (200f - cloud.transform.position.y) / 20f * 0.001f, cloud.speed, 3);
    }
}
