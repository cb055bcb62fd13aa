using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Play;

public class DeviceTests
{
    static GameObject F(string n) => Play.Find(n);

    // A spin still running when he bounces again: the bed cancels it, which skips its onEnd.
    class OldSpin : Effect
    {
        public bool ended;
        public override void onEnd() => ended = true;
        public override string getID() => "RotationEffect";
    }

    [Fact]
    public void Platforms()
    {
        Play.Start("House");
        // moving platform carries him
        Put(Levels.House.MovingPlatform, Levels.House.PlatformY + 0.4f);
        Play.Hold(60);
        var mp = F("MovingPlatform").transform.position;
        Assert.True(mp.x > Levels.House.MovingPlatform + 0.5f);
        Assert.InRange(Play.B.transform.position.x, mp.x - 0.1f, mp.x + 0.1f);
        Assert.True(Play.B.transform.position.y > 1);
        // falling table falls after its delay
        Put(Levels.House.FallingTable, Levels.House.PlatformY + 0.4f);
        Play.Hold(20);
        Assert.Equal(Levels.House.PlatformY, F("FallingTable").transform.position.y, 3);
        Play.Hold(40);
        Assert.True(F("FallingTable").transform.position.y < 0.5f);
        // set to fall for a falling Balthazar only and onto the floor, it lands there cleanly
        // (the floor has no Rigidbody2D)
        var table = F("FallingTable").GetComponent<FallingPlatform>();
        Assert.True(Until(() => F("FallingTable").GetComponent<Rigidbody2D>().isKinematic, 200));
        table.onlyFallingBalthazar = table.collidesWithGround = true;
        Put(Levels.House.FallingTable, Levels.House.PlatformY + 0.4f);
        string log = HoldLogged(90);
        Assert.Equal(0.1f, F("FallingTable").transform.position.y, 1);
        Assert.DoesNotContain("Exception", log);
        // disappearing platform fades, turns its edge off and lets him down
        Put(Levels.House.DisappearingPlatform, Levels.House.PlatformY + 0.4f);
        Play.Hold(40);
        Assert.False(F("DisappearingPlatform").GetComponent<EdgeCollider2D>().enabled);
        Assert.True(Play.B.transform.position.y < 0.5f);
        // bouncy bed: dropped on it he bounces higher than he fell from, spinning
        Put(Levels.House.Bed, 2);
        var oldSpin = new OldSpin();
        Play.B.applyEffect(oldSpin);
        float top = 0; bool spun = false;
        for (int i = 0; i < 50; i++)
        {
            Play.Hold(1);
            top = Mathf.Max(top, Play.B.transform.position.y);
            spun |= Play.B.activeEffects.Any(e => e is RotatingEffect) && Play.B.transform.eulerAngles.z != 0;
        }
        Assert.True(top > 2.5f, "bounce apex " + top);
        Assert.True(spun);
        Assert.DoesNotContain(oldSpin, Play.B.activeEffects);
        Assert.False(oldSpin.ended);

        Play.Start("DangerousWoods");
        // box-disappearing platform
        Put(Levels.DangerousWoods.BoxPlatform, Levels.DangerousWoods.PlatformY + 0.4f);
        Play.Hold(40);
        Assert.False(F("BoxDisappearingPlatform").GetComponent<BoxCollider2D>().enabled);
        Assert.True(Play.B.transform.position.y < 0.5f);
        // bending platform bends under him and springs back when he walks off
        Put(Levels.DangerousWoods.BendingPlatform, Levels.DangerousWoods.PlatformY + 0.6f);
        Play.Hold(30);
        Assert.Equal(Levels.DangerousWoods.PlatformY - 0.05f, F("BendingPlatform").transform.position.y, 3);
        Play.Hold(40, KeyCode.RightArrow);
        Assert.Equal(Levels.DangerousWoods.PlatformY, F("BendingPlatform").transform.position.y, 3);
        // linked bridge: standing on the first plank drops all three
        Put(Levels.DangerousWoods.Bridge - 2, Levels.Stand);
        Play.Hold(40);
        for (int i = 1; i <= 3; i++) Assert.False(F("BridgePlank" + i).GetComponent<EdgeCollider2D>().enabled);
        Assert.True(Play.B.transform.position.y < 0);
        // in the pit he walks on past the planks and jumps out on the far side
        Play.Hold(180, KeyCode.RightArrow);
        Play.Hold(1, KeyCode.RightArrow, KeyCode.Space);
        Play.Hold(60, KeyCode.RightArrow);
        Assert.True(Play.B.transform.position.x > 48 && Play.B.grounded);
        Assert.Equal(Levels.Stand, Play.B.transform.position.y, 1);
    }

    [Fact]
    public void ToyRope()
    {
        Play.Start("House");
        var rope = F("ToyRope").GetComponent<ToyLine>();
        // falling into the rope he grabs it
        Put(Levels.House.Rope1 - 0.1f, 2.5f);
        Play.Hold(5);
        Assert.True(Play.B.hanging);
        Assert.Same(rope, Play.B.hangedOnObject);
        Assert.Same(rope.transform, Play.B.transform.parent);
        // Up climbs, Down climbs back
        float y0 = Play.B.transform.localPosition.y;
        Play.Hold(10, KeyCode.UpArrow);
        float y1 = Play.B.transform.localPosition.y;
        Assert.True(y1 > y0 + 0.3f);
        Play.Hold(4, KeyCode.DownArrow);
        Assert.True(Play.B.transform.localPosition.y < y1 - 0.1f);
        // Space with Right jumps off to the right
        Play.Hold(20);
        float x = Play.B.transform.position.x;
        Play.Hold(2, KeyCode.Space, KeyCode.RightArrow);
        Assert.False(Play.B.hanging);
        Assert.Null(Play.B.transform.parent);
        Assert.True(Play.B.r.velocity.y > 0);
        Play.Hold(20, KeyCode.RightArrow);
        Assert.True(Play.B.transform.position.x > x + 1);
    }

    [Fact]
    public void Rope_LetsGoWhenDrained_AndDrainedCannotGrab()
    {
        Play.Start("House");
        Put(Levels.House.Rope1 - 0.1f, 2.5f);
        Play.Hold(5);
        Assert.True(Play.B.hanging);
        // the rope drains him while he hangs; at zero he drops
        Play.B.smarts = 0.2f;
        Play.Hold(30);
        Assert.True(Play.B.smarts < 0.5f);
        Assert.False(Play.B.hanging);
        Assert.Null(Play.B.transform.parent);
        Assert.True(Play.B.transform.position.y < 1, "y " + Play.B.transform.position.y + " " + Play.B.smarts);
        // drained, he falls through the second rope
        Play.B.smarts = 0.05f;
        Play.B.smartsRegain = 0;
        Put(Levels.House.Rope2 - 0.1f, 2.5f);
        for (int i = 0; i < 40; i++) { Play.Hold(1); Assert.False(Play.B.hanging); }
        Assert.Equal(Levels.Stand, Play.B.transform.position.y, 1);
    }

    [Fact]
    public void Smarts()
    {
        Play.Start("House");
        var tex = F("Filler").GetComponent<SpriteRenderer>().sprite.texture;
        int w = tex.width;
        // the vacuum scares: smarts drain, scare particles play, the bar is cut
        Put(Levels.House.Vacuum - 2, Levels.Stand);
        Play.Hold(60);
        float drained = Play.B.smarts;
        Assert.True(drained < 9, "smarts " + drained);
        Assert.True(F("ScareParticleSystem").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(0, tex.GetPixel(w - 1, 0).a, 3);
        Assert.Equal(1, tex.GetPixel(0, 0).a, 3);
        // away from it they come back and the bar is whole again
        Put(Levels.House.Start + 30, Levels.Stand);
        Play.Hold(150);
        Assert.Equal(Play.B.maxSmarts, Play.B.smarts, 2);
        Assert.Equal(1, tex.GetPixel(w - 1, 0).a, 3);
        // a wall behind a piece that lets scares through still blocks the vacuum
        float vacuum = F("Vacuum").transform.position.x;
        foreach (var (name, x) in new[] { ("Glass", vacuum - 0.8f), ("Wall", vacuum - 1.2f) })
        {
            var piece = new GameObject(name);
            piece.layer = LayerMask.NameToLayer("Ground");
            piece.transform.position = new Vector3(x, 0.4f, 0);
            piece.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.8f);
        }
        F("Glass").tag = "TransparentToScares";
        Put(vacuum - 2, Levels.Stand);
        Play.Hold(60);
        Assert.Equal(Play.B.maxSmarts, Play.B.smarts, 2);
        // the loose ball excites him and drains too
        Put(Levels.House.Ball - 2, Levels.Stand);
        Play.Hold(30);
        Assert.True(Play.B.smarts < Play.B.maxSmarts - 0.3f);
        Assert.True(F("ExcitementParticleSystem").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void HazardsAndPoison()
    {
        Play.Start("House");
        // walking into the chocolate block kills him
        Put(Levels.House.Chocolate - 1.5f, Levels.Stand);
        Play.Hold(30, KeyCode.RightArrow);
        Assert.True(Play.B.dead);
        Assert.Contains(Play.B.activeEffects, e => e is BalthazarDiedEffect);
        Assert.True(F("RetrySprite").GetComponent<SpriteRenderer>().enabled);

        Play.Start("DangerousWoods");
        var fish = F("MainCamera").GetComponent<Fisheye>();
        // the shroom explodes when he comes; after its delay it poisons him: fisheye on, then off
        Put(Levels.DangerousWoods.Shroom, Levels.Stand);
        Play.Hold(30);
        Assert.True(F("PsychodelicCloud").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(fish.enabled);
        Play.Hold(60);
        Assert.True(Play.B.psychoPoisoned);
        Assert.True(fish.enabled);
        Assert.True(F("MainCamera").GetComponent<MotionBlur>().enabled);
        Put(Levels.DangerousWoods.Shroom - 5, Levels.Stand);
        Play.Hold(200);
        Assert.False(Play.B.psychoPoisoned);
        Assert.False(fish.enabled);
    }

    [Fact]
    public void Enemies()
    {
        Play.Start("DangerousWoods");
        var boar = F("Boar").GetComponent<Boar>();
        // patrol: walks left and turns round before the wall
        Play.Hold(10);
        float y = boar.transform.position.y;
        boar.transform.position = new Vector3(Levels.DangerousWoods.BoarWallL + 3, y, 0);
        Play.Hold(30);
        Assert.True(boar.transform.position.x < Levels.DangerousWoods.BoarWallL + 2.7f);
        Play.Hold(150);
        Assert.Equal(1, boar.direction);
        Assert.False(boar.boarChasingBalthazar);
        float bx = boar.transform.position.x;
        Play.Hold(150);
        Assert.True(boar.transform.position.x > bx + 2);
        // chase: he stands behind it, within reach, and it turns and comes
        Put(boar.transform.position.x - 3.5f, Levels.Stand);
        Play.Hold(10);
        Assert.True(boar.boarChasingBalthazar);
        Assert.Equal(-1, boar.direction);
        // attack through its AttackCollider kills him
        bool armed = false;
        for (int i = 0; i < 240 && !Play.B.dead; i++)
        {
            Play.Hold(1);
            armed |= F("AttackCollider").GetComponent<BoxCollider2D>().enabled;
        }
        Assert.True(armed);
        Assert.True(Play.B.dead);

        Play.Start("House");
        // the ball dropped on the cat kills it
        var cat = F("Cat").GetComponent<Enemy>();
        F("ToyBall").transform.position = cat.transform.position + new Vector3(0, 1.2f, 0);
        Play.Hold(30);
        Assert.True(cat.dead);
        Play.Hold(60);
        Assert.Null(F("Cat"));
    }

    [Fact]
    public void Ball()
    {
        Play.Start("House");
        var old = F("ToyBall");
        // Up at the hiding place brings a new ball there (the old one goes)
        Put(Levels.House.BallHidingPlace, Levels.Stand);
        Play.Hold(3);
        // pressed on a frame with no physics step (60 frames a second, 50 steps: every sixth frame)
        Until(() => Time.frameCount % 6 == 0, 6);
        Play.Hold(3, KeyCode.UpArrow);
        Play.Hold(3);
        var ball = F("ToyBall");
        Assert.NotNull(ball);
        Assert.NotSame(old, ball);
        Assert.True(old == null);
        Assert.InRange(ball.transform.position.x, Levels.House.BallHidingPlace - 0.6f, Levels.House.BallHidingPlace + 0.6f);
        // Down grabs it
        Play.Hold(20);
        Play.Hold(3, KeyCode.DownArrow);
        Play.Hold(3);
        Assert.True(Play.B.holdingBall);
        Assert.Same(Play.B.transform, ball.transform.parent);
        Assert.False(Play.B.mouthFree());
        // walking, he carries it; Down again drops it
        Play.Hold(30, KeyCode.RightArrow);
        Assert.InRange(ball.transform.position.x - Play.B.transform.position.x, 0.4f, 0.5f);
        // turning, he carries it on his other side, and drops it ahead of him that way
        Play.Hold(30, KeyCode.LeftArrow);
        Assert.InRange(ball.transform.position.x - Play.B.transform.position.x, -0.5f, -0.4f);
        Play.Hold(3, KeyCode.LeftArrow, KeyCode.DownArrow);
        Play.Hold(20);
        Assert.True(ball.transform.position.x < Play.B.transform.position.x - 1);
        Assert.False(Play.B.holdingBall);
        Assert.Same(F("Characters").transform, ball.transform.parent);
        Assert.True(ball.GetComponent<CircleCollider2D>().enabled);
    }

    [Fact]
    public void SmallDevices()
    {
        Play.Start("House");
        var help = F("HelpText").GetComponent<Text>();
        // help zone shows its text while he is in it
        Put(Levels.House.HelpZone - 2.5f, Levels.Stand);
        Play.Hold(45, KeyCode.RightArrow);
        Assert.True(help.enabled);
        Assert.StartsWith("Press Up", help.text);
        // walking on, he leaves it (text off) and enters the tutorial area, which logs its name
        string log = HoldLogged(60, KeyCode.RightArrow);
        Assert.False(help.enabled);
        Assert.Contains("TutorialArea", log);

        Play.Start("ArrivalMeadow");
        var top = F("Top").GetComponent<SpriteRenderer>();
        var light = F("FlickerLight").GetComponent<Light>();
        // the tree top turns transparent while he is under it, and back after
        Put(Levels.ArrivalMeadow.Tree, Levels.Stand);
        Play.Hold(30);
        Assert.Equal(0, top.color.a, 2);
        Put(Levels.ArrivalMeadow.Tree - 6, Levels.Stand);
        Play.Hold(30);
        Assert.Equal(1, top.color.a, 2);
        // the light flickers
        float i0 = light.intensity, r0 = light.range;
        Play.Hold(20);
        Assert.NotEqual(i0, light.intensity);
        Assert.NotEqual(r0, light.range);

        Play.Start("SequoiaOfDreams");
        var deco = F("RotatingDecoration").transform;
        Play.Hold(30);
        Assert.InRange(deco.eulerAngles.z, 20, 30);

        Play.Start("SpaceShipThicket");
        // the telescope turns the moving UI on; it moves
        Put(Levels.SpaceShipThicket.Telescope, Levels.Stand);
        Play.Hold(5);
        var frame = F("TelescopeFrame").transform;
        float y0 = frame.localPosition.y;
        Play.Hold(2, KeyCode.F);
        Play.Hold(20);
        Assert.True(F("TelescopeFrame").GetComponent<MovingUIElement>().enabled);
        Assert.True(Mathf.Abs(frame.localPosition.y - y0) > 5);
    }

    [Fact]
    public void BoxPlatform_SecondCycle()
    {
        Play.Start("DangerousWoods");
        var bp = F("BoxDisappearingPlatform");
        var box = bp.GetComponent<BoxCollider2D>();
        var sr = bp.GetComponent<SpriteRenderer>();
        Put(Levels.DangerousWoods.BoxPlatform, Levels.DangerousWoods.PlatformY + 0.4f);
        Play.Hold(40);
        Assert.False(box.enabled);
        // it comes back solid and opaque, where it was
        Play.Hold(180);
        Assert.True(box.enabled);
        Assert.True(sr.color.a > 0.95f);
        Assert.Equal(Levels.DangerousWoods.BoxPlatform, bp.transform.position.x, 3);
        Assert.Equal(Levels.DangerousWoods.PlatformY, bp.transform.position.y, 3);
        // and carries and triggers again
        Put(Levels.DangerousWoods.BoxPlatform, Levels.DangerousWoods.PlatformY + 0.4f);
        Play.Hold(5);
        Assert.True(Play.B.grounded);
        Assert.True(Play.B.transform.position.y > 1);
        Assert.True(bp.GetComponent<DisappearingBoxPlatform>().disappear);
        Play.Hold(40);
        Assert.False(box.enabled);
        Assert.True(Play.B.transform.position.y < 0.5f);
    }

    [Fact]
    public void DisappearingPlatform_NotStartedWhileRising()
    {
        Play.Start("House");
        var dp = F("DisappearingPlatform").GetComponent<DisappearingPlatform>();
        // he jumps up right beside its edge, touching it on the way up
        Put(Levels.House.DisappearingPlatform - 1 - 0.405f, Levels.Stand);
        Play.Hold(5);
        Play.Hold(2, KeyCode.Space);
        Play.Hold(10);
        Assert.True(Play.B.transform.position.y > 1);
        Assert.True(Play.B.r.velocity.y > 0);
        Assert.False(dp.disappear);
        // coming down onto it he starts it
        Play.Hold(30, KeyCode.RightArrow);
        Assert.True(dp.disappear || dp.respawn);
    }
}
