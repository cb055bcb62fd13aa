using UnityEngine;

/// <summary>
/// No overrides: it only lasts the given duration with the base Effect behaviour.
/// </summary>
class JumpOutOfPortalEffect : Effect {
    public JumpOutOfPortalEffect(float duration)
    {
        this.duration = duration;
    }
}
