/*
 * Plays the frisbee particle system for three seconds and stops it when the effect ends; the
 * system is looked up at construction, so it must already exist.
 */
using UnityEngine;

public class StarParticlesEffectOnFrisbee :Effect  {
    ParticleSystem p;
    public StarParticlesEffectOnFrisbee()
    {
        p = GameObject.Find("FrisbeeParticleSystem").GetComponent<ParticleSystem>();
        duration = 3;
    }
    public override void onApply()
    {
        base.onApply();
        p.Play();
    }
    public override void onDuration()
    {
        base.onDuration();
    }
    public override void onEnd()
    {
        base.onEnd();
        p.Stop();
    }

}
