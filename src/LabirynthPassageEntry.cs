/*
 * Moves Balthazar between two labyrinth entrances behind a white fade, marking both entrances as
 * entering while it runs. onDuration first fades WhiteBG in at 0.02 per call. Once that finishes,
 * it teleports Balthazar two units below the target entrance and snaps the camera, then fades back
 * out.
 */
using UnityEngine;

public class LabirynthPassageEntry : Effect {
    public LabirynthEntrance leadingTo;
    public LabirynthEntrance original;
    public bool whiteFadeInDone = false;
    public bool whiteFadeOutDone = false;
    public LabirynthPassageEntry(LabirynthEntrance leadingTo, LabirynthEntrance original)
    {
        this.leadingTo = leadingTo;
        // Runs indefinitely until the fade-out finishes, when onDuration replaces this with half a
        // second of remaining time.
        duration = Effect.FOREVER;
        this.original = original;
    }
    public override void onApply()
    {
        base.onApply();
        original.entering = true;
        leadingTo.entering = true;
    }
    public override void onDuration()
    {
        base.onDuration();
        if(!whiteFadeInDone)
        {
            if(FadeIn(GameObject.Find("WhiteBG").GetComponent<SpriteRenderer>(),0.02f))
            {
                whiteFadeInDone = true;
                GameObject.Find("Balthazar").transform.position = leadingTo.transform.position + new Vector3(0, -2, 0);
                GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>().teleport();
            }
        }
        else
        {
            // FadeOut is still called on every tick, but whiteFadeOutDone lets the 0.5 duration be
            // set only once, so the end is not pushed back.
            if (FadeOut(GameObject.Find("WhiteBG").GetComponent<SpriteRenderer>(), 0.02f) && !whiteFadeOutDone)
            {
                duration = 0.5f;
                whiteFadeOutDone = true;
            }
        }
    }
    public override void onEnd()
    {
        base.onEnd();
        original.entering = false;
        leadingTo.entering = false;
    }
}
