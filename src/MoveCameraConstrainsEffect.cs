/*
 * Over one second, with Balthazar frozen and the camera detached, each tick moves the camera up to
 * 0.05 vertically toward a height one unit below half the frustum height at distance 10 above the
 * great tree checkpoint. At the end, the game loop's ground level and the camera's lower Y limit
 * are both set to that height, and the camera follows Balthazar again.
 */
using UnityEngine;

class MoveCameraConstrainsEffect : Effect {
    BalthazarController b;
    FollowPlayerCamera c;
    GameLoop g;
    GreatTreeCheckpoint gt;
    public MoveCameraConstrainsEffect(BalthazarController b, FollowPlayerCamera c, GameLoop g, GreatTreeCheckpoint gt)
    {
        duration = 1;

        this.b = b;
        this.c = c;
        this.g = g;
        this.gt = gt;
    }
    public override void onApply()
    {
        base.onApply();
        b.frozen = true;
        c.objectToFollow = null;
    }

    public override void onEnd()
    {
        base.onEnd();
        g.groundLevel = gt.transform.position.y + c.calculateFrustrumHeight(10) / 2 - 1;
        c.constrainYmin = gt.transform.position.y + c.calculateFrustrumHeight(10) / 2 - 1;
        c.objectToFollow = b.gameObject;
        b.frozen = false;
    }
    public override void onDuration()
    {
        base.onDuration();
        c.transform.position = Vector3.MoveTowards(c.transform.position,
    new Vector3(c.transform.position.x, gt.transform.position.y + c.calculateFrustrumHeight(10) / 2 - 1, c.transform.position.z),
    0.05f);
    }
}
