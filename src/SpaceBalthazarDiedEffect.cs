/*
 * Handles a Space Balthazar death over one second. onApply shows the retry sprite, freezes
 * controls, marks him dead and disables camera following. onDuration raises the sprite's alpha in
 * step with elapsed time, then lowers it by 0.02 per call once it is fully shown. onEnd respawns
 * him, hides the sprite, calls the level's respawn handler and restores controls and the camera.
 */
using UnityEngine;

public class SpaceBalthazarDiedEffect : Effect
{
    SpaceBalthazar b;
    SpriteRenderer r;
    GameLoop gl;
    bool displayed;
    public SpaceBalthazarDiedEffect(SpaceBalthazar sb)
    {
        b = sb;
        setDuration(1);
        // These lookups run in the constructor, so RetrySprite and GameLoop must exist when the
        // effect is created.
        r = GameObject.Find("RetrySprite").GetComponent<SpriteRenderer>();
        gl = GameObject.Find("GameLoop").GetComponent<GameLoop>();
    }

    public override void onApply()
    {
        base.onApply();
        r.enabled = true;
        b.frozenControls = true;
        b.dead = true;
        GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>().enabled = false;
    }
    public override void onEnd()
    {
        base.onEnd();

        b.respawnSpaceBalthazar();
        r.enabled = false;
        gl.ls.onRespawn();
        b.frozenControls = false;
        GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>().enabled = true;
    }
    public override void onDuration()
    {
        base.onDuration();
        if(!displayed)
        {
            Color c = r.color;
            c.a = (elapsed / startDuration);
            r.color = c;
            if (c.a >= 1)
            {
                displayed = true;
            }
            Vector3 v = r.gameObject.transform.localPosition;
            // Pushes the sprite's local z out as the fade-in progresses; halfway through, z is
            // 500.5.
            v.z = 0.5f + (elapsed / startDuration) * 1000;
            r.gameObject.transform.localPosition = v;
        }
        else
        {
            Color c = r.color;
            c.a -= 0.02f;
            r.color = c;
        }
    }
}
