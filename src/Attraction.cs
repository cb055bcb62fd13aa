/*
 * Each physics step while in range, drains b.smarts by smartsDrainRate and shows the excitement
 * particles, then calls the overridable attractBalthazar once smarts fall below 0.1. wasInRange
 * keeps the previous step's result, so reverseAttraction runs only on the first step out of range,
 * turning the particles off and clearing the flag.
 */
using UnityEngine;

public class Attraction : SmartsObject
{
    public float smartsDrainRate;
    public bool wasInRange;

    public override void Start()
    {
        base.Start();

    }

    public virtual void FixedUpdate()
    {
        float dist = getDistanceFromBalthazar();

        if (isInRange())
        {
            drainSmarts(dist);
            wasInRange = true;

            if (b.smarts < 0.1)
            {
                attractBalthazar(dist);

            }

        }
        else
        {
            if (wasInRange)
            {
                reverseAttraction();
            }

        }
    }

    public virtual void reverseAttraction()
    {
        b.disableExcitementParticleSystem();
        wasInRange = false;
    }

    public void drainSmarts(float dist)
    {
        // Clamps at zero instead of going negative; e.g. smarts 0.3 with rate 0.5 becomes 0.
        if (b.smarts - smartsDrainRate > 0)
        {
            b.smarts = b.smarts - smartsDrainRate;
        }
        else
        {
            b.smarts = 0;


        }

        b.enableExcitementParticleSystem(smartsDrainRate);
    }

    public virtual void attractBalthazar(float dist)
    {
        

    }
}
