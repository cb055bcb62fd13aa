/*
 * Freezes the affected object for the effect's duration; with controls true it sets the
 * BalthazarController frozenControls flag, otherwise the object's own frozen flag, and onEnd
 * clears whichever one was set.
 */
using UnityEngine;

class FreezeEffect : Effect {
    bool controls = false;
    public FreezeEffect(float d, bool controls = false)
    {
        duration = d;
        this.controls = controls;
    }
    public override void onApply()
    {
        if (controls)
        {
            m.GetComponent<BalthazarController>().frozenControls = true;
        }
        else
        {
            m.frozen = true;
        }
    }
    
    public override void onEnd()
    {
        if (controls)
        {
            m.GetComponent<BalthazarController>().frozenControls = false;
        }
        else
        {
            m.frozen = false;
        }
    }
}
