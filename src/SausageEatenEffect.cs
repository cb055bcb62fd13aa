/*
 * Sausage power-up: for invincibilityTime Balthazar is fearless and on the InvinciblePlayer layer,
 * and his smarts are set back to 10 on every tick while the smart bar filler cycles colour. onEnd
 * clears fearless, sets the filler back to white and returns him to the Player layer.
 */
using UnityEngine;

class SausageEatenEffect : Effect
{
    public SausageEatenEffect(float invincibilityTime)
    {
        duration = invincibilityTime;
    }
    public override void onApply()
    {
        base.onApply();
        GameObject.Find("Balthazar").GetComponent<BalthazarController>().fearless = true;
        GameObject.Find("Balthazar").layer = LayerMask.NameToLayer("InvinciblePlayer");
    }
    public override void onDuration()
    {
        base.onDuration();
        changeColorsOfSmartBarFiller();
        GameObject.Find("Balthazar").GetComponent<BalthazarController>().smarts = 10;
    }
    private void changeColorsOfSmartBarFiller()
    {
        SpriteRenderer sr = GameObject.Find("Filler").GetComponent<SpriteRenderer>();
        // Each channel is at least 0.2, so the filler never turns black; at Time.time 0 the colour
        // is (0.2, 2.2, 1.2).
        sr.color = new Color(Mathf.Abs(Mathf.Sin(Time.time)) + 0.2f,
                             Mathf.Abs(Mathf.Cos(Time.time) * 2) + 0.2f,
                             Mathf.Abs(Mathf.Cos(Time.time * 2.0f)) + 0.2f);
    }
    public override void onEnd()
    {
        base.onEnd();
        GameObject.Find("Balthazar").GetComponent<BalthazarController>().fearless = false;
        returnColorsOfSmartBarFiller();
        GameObject.Find("Balthazar").layer = LayerMask.NameToLayer("Player");
    }

    private void returnColorsOfSmartBarFiller()
    {
        SpriteRenderer sr = GameObject.Find("Filler").GetComponent<SpriteRenderer>();
        sr.color = new Color(1f,1f,1f);
    }
    
}
