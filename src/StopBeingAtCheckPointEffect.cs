/*
 * Clears Balthazar's atCheckpoint flag two seconds after it is applied; the duration and
 * controller are set in onApply from the affected object, not in the constructor.
 */
using UnityEngine;

public class StopBeingAtCheckPointEffect : Effect {
    BalthazarController b;
    public StopBeingAtCheckPointEffect()
    {

    }
    public override void onApply()
    {
        base.onApply();
        duration = 2;
        b = m.GetComponent<BalthazarController>();
        
    }
    public override void onDuration()
    {
        base.onDuration();
        
    }
    public override void onEnd()
    {
        base.onEnd();
        b.atCheckpoint = false;
    }
}
