using UnityEngine;

/// <summary>
/// No overrides: it only lasts v seconds with the base Effect behaviour.
/// </summary>
class JumpOutOfPortalEffect : Effect {
    public JumpOutOfPortalEffect(float v)
    {
        duration = v;
    }
}
