/*
 * Knocks Balthazar back after a hit: for half a second his controls are frozen and each tick
 * pushes him by 0.1 times dir sideways and 0.5 upward.
 */
using UnityEngine;

public class HitKnockbackEffect : Effect
{
    BalthazarController b;
    public float dir;
    public HitKnockbackEffect(BalthazarController bb, float direction)
    {
        this.setDuration(0.5f);
        dir = direction;
        b=bb;
    }
    public override void onApply()
    {
        base.onApply();
        b.frozenControls = true;
    }
    public override void onDuration()
    {
        b.applyExternalForce(new Vector2(dir * 0.1f, 0.5f));
    }

    public override void onEnd()
    {
        base.onEnd();
        b.frozenControls = false;
    }
}
