/*
 * Scripted sequence for pulling the stick from the tomb, with Balthazar frozen and particles
 * playing. Each tick advances one stage. First the tomb sprite fades out while KingArturAlone
 * fades in. Then the light brightens and PulledStick is shown. Then PulledStick rises and spins
 * with the camera following it. Finally the real Stick is released to fall. onEnd unfreezes
 * Balthazar, returns the camera to him, stops the particles and sets StickPulledFromTheRock.
 */
using UnityEngine;

public class StickPulledOutOfTombEffect : Effect {
    BalthazarController b;
    FollowPlayerCamera c;
    public bool lightingChanged =false;
    public bool stickFlied = false;
    public bool spritesSwapped = false;
    public bool stickFell = false;
    public StickPulledOutOfTombEffect() : base()
    { }
    public override void onApply()
    {
        // Ten seconds caps the whole sequence; the final stage later shortens the remaining time
        // to 1.5.
        duration = 10;
        c = GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>();
        c.objectToFollow = GameObject.Find("StickTomb");
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
        b.frozen = true;
        GameObject.Find("StickTombParticleSystem").GetComponent<ParticleSystem>().Play();
        base.onApply();
        
    }
    public override void onDuration()
    {
        base.onDuration();
        if (!spritesSwapped)
        {
            SpriteRenderer sr = GameObject.Find("StickTomb").GetComponent<SpriteRenderer>();
            SpriteRenderer sr2 = GameObject.Find("KingArturAlone").GetComponent<SpriteRenderer>();
            // At 0.03 alpha per call, a sprite starting at full alpha drops below 0.02 after 33
            // calls.
            sr.color = sr.color - new Color(0, 0, 0, 0.03f);
            sr2.color = sr2.color + new Color(0, 0, 0, 0.03f);

            if (sr.color.a < 0.02f)
                spritesSwapped = true;
        }
        else if (!lightingChanged)
        {
            // The light climbs 0.1 per call until it passes 7.9; it is then dropped to 1.5 as the
            // pulled stick appears.
            GameObject.Find("Lighting").GetComponent<Light>().intensity += 0.1f;
            if (GameObject.Find("Lighting").GetComponent<Light>().intensity > 7.9f)
            {
                GameObject.Find("PulledStick").GetComponent<SpriteRenderer>().enabled = true;
                lightingChanged = true;
                GameObject.Find("Lighting").GetComponent<Light>().intensity = 1.5f;
            }
        }
        else if (!stickFlied)
        {
            c.objectToFollow = GameObject.Find("PulledStick");
            GameObject.Find("PulledStick").transform.localPosition = Vector3.MoveTowards(GameObject.Find("PulledStick").transform.localPosition,
                new Vector3(0, 3.9f, 0),
                0.05f);
            GameObject.Find("PulledStick").transform.Rotate(new Vector3(0,0,10));
            // The stage ends only when the stick has reached local (0, 3.9, 0) and its z angle is
            // back near zero; at 10 degrees per call, the angle lines up after whole turns of 36
            // calls.
            if (GameObject.Find("PulledStick").transform.localPosition == new Vector3(0, 3.9f, 0))
            {
                if (Mathf.Abs(GameObject.Find("PulledStick").transform.rotation.eulerAngles.z) < 0.1f)
                {
                    stickFlied = true;
                }

            }
        }
        else
        {
            foreach (Transform child in GameObject.Find("Stick").transform)
            {
                if (child.gameObject.name == "StickSprite")
                    child.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
            GameObject.Find("Stick").GetComponent<Rigidbody2D>().gravityScale = 1;
            GameObject.Find("Stick").GetComponent<Stick>().enabled = true;
            // Detaching from the parent lets the now gravity-driven stick fall freely in world
            // space.
            GameObject.Find("Stick").transform.parent = null;
            c.objectToFollow = GameObject.Find("Stick");
            Destroy(GameObject.Find("PulledStick"));
            // This stage repeats on every remaining tick, so stickFell lets the 1.5 second end be
            // set only once.
            if (!stickFell)
            {
                duration = 1.5f;
                stickFell = true;
            }
        }

    }
    public override void onEnd()
    {
        base.onEnd();
        b.frozen = false;
        c.objectToFollow = GameObject.Find("Balthazar");
        GameObject.Find("StickTombParticleSystem").GetComponent<ParticleSystem>().Stop();
        b.StickPulledFromTheRock = true;
    }
}
