/*
 * Points the main camera at a target object for the given duration while Balthazar is frozen, then
 * hands the camera back to him and unfreezes him.
 */
using UnityEngine;

public class LookAtObjectEffect : Effect
{
    GameObject lookat;
    public BalthazarController b;
    FollowPlayerCamera c;
    public LookAtObjectEffect(float duration, GameObject target) : base()
    {
        this.duration = duration;
        lookat = target;
    }
    public override void onApply()
    {
        base.onApply();
        // b is taken from the affected object here, so onEnd relies on onApply having run first.
        b = m.GetComponent<BalthazarController>();
        b.frozen = true;
        c = GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>();
        c.objectToFollow = lookat;
    }
    public override void onDuration()
    {
        base.onDuration();
        
    }
    public override void onEnd()
    {
        base.onEnd();
        b.frozen = false;
        c.objectToFollow = b.gameObject;
    }
}
