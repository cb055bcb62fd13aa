/*
 * Drives a scare source that alternates idle and emitting phases and drains the player's smarts
 * while in range. FixedUpdate counts emissionDelay down, calls startEmitting, and then lets Emit
 * count emitTime down until endEmission resets it. Separately, each step the player is in range it
 * drains smarts, calls scareBalthazar once smarts fall below 0.1, and calls reverseScare on
 * leaving range.
 */
using UnityEngine;

public class Scare : SmartsObject
{
    public float smartsDrainRate;
    public bool wasInRange;
    public float emissionCounter; 
    public float emissionDelay = 3;
    public bool emission;
    public float emitTime = 3;
    public float emitCounter;

    // Start is called before the first frame update
    public override void Start(){
        base.Start();
        emissionCounter = emissionDelay;
        emitCounter = emitTime;
    }

    // Update is called once per frame
    public virtual void FixedUpdate(){
        if(emissionCounter > 0 && !emission){
            emissionCounter -= Time.fixedDeltaTime;              // decreasing by fixed delta time so it is coherent with the seconds (used as reference in scaring)
        }else if(emission == false){
            startEmitting();
            emissionCounter = emissionDelay; //reset timer
        }else{
            Emit();
        }

        float distance = getDistanceFromBalthazar();
        if(isInRange()){          
            wasInRange = true;
            drainSmarts(distance);
            if(b.smarts < 0.1){
                scareBalthazar(distance);
            }
        }else if(wasInRange){
            reverseScare();
            wasInRange = false;
        }
    }

    public virtual void startEmitting(){
        emission = true;
    }

    public virtual void Emit(){
        if(emitCounter > 0){
            emitCounter -= Time.fixedDeltaTime;
        }else{
            endEmission();
        }
    }

    public virtual void endEmission(){
        emission = false;
        emitCounter = emitTime;
    }

    public virtual void reverseScare(){
        b.disableScareParticleSystem();
    }

    public virtual void scareBalthazar(float distance){
    }
    public virtual void drainSmarts(float distance){
        
        // Clamps at zero: smarts 0.3 with rate 0.2 becomes 0.1, then 0 on the next step rather
        // than -0.1.
        if(b.smarts - smartsDrainRate > 0){
            b.smarts -= smartsDrainRate;
        }else{
            b.smarts = 0;
        }
        b.enableScareParticleSystem(smartsDrainRate);
         
    }
}
