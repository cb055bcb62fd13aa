/*
 * Mushroom that explodes when Balthazar enters its trigger. Update plays the child
 * PsychodelicCloud particles and the Explode animation, then starts a timer. After explosionDelay
 * seconds the cloud turns poisonous, and Balthazar standing in it gets a PsychoPoisonEffect. After
 * explosionTime the cloud stops, Respawn plays and all state resets so the mushroom can explode
 * again.
 */
using UnityEngine;

public class PsychodelicShroom : MonoBehaviour
{
    public bool exploding = false;
    public bool startexplosion = false;
    private bool countdown = false;
    public float explosionDelay = 1;
    public float explosionTime = 3;
    public float poisonDuration = 3;
    public float elapsed = 0;
    bool poison = false;

    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Balthazar")
        {
            if (poison == true)
            {
                PoisonBalthazar(collision.gameObject.GetComponent<BalthazarController>());
            }
        }
    }

    private void PoisonBalthazar(BalthazarController b)
    {
        // The psychoPoisoned flag stops a second effect while it is set; this class only sets it.
        if (b.psychoPoisoned == false)
        {
            b.applyEffect(new PsychoPoisonEffect(poisonDuration, b));
            b.psychoPoisoned = true;
        }

    }


    public void OnTriggerExit2D(Collider2D collision)
    {
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Balthazar")
        {
            // exploding blocks a new start until the respawn reset, so entering again during an
            // explosion is ignored.
            if (exploding == false)
            {
                exploding = true;
                // startexplosion hands the start to Update, which does the setup once and clears
                // the flag.
                startexplosion = true;
                
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        foreach (Transform child in this.transform)
        {
            if (child.gameObject.name == "PsychodelicCloud")
            {
                // Clouds start stopped so they only appear once an explosion begins.
                child.gameObject.GetComponent<ParticleSystem>().Stop();

            }
        }


    }

    // Update is called once per frame
    void Update()
    {

        if (startexplosion == true)
        {
            initParticleClouds();
            GetComponent<Animator>().SetTrigger("Explode");
            initiateCountDown();
            startexplosion = false;
        }

        if (countdown == true)
        {
            elapsed += Time.deltaTime;
            // With the defaults, poison turns on after 1 s and lasts until the reset at 3 s,
            // giving a 2 s poisonous window.
            if (elapsed > explosionDelay)
            {
                activatePoison();
            }
            if (elapsed > explosionTime)
            {
                disableParticleCloud();
                GetComponent<Animator>().SetTrigger("Respawn");
                exploding = false;
                countdown = false;
                elapsed = 0;
                poison = false;
            }

        }
    }

    private void disableParticleCloud()
    {
        foreach (Transform child in this.transform)
        {
            if (child.gameObject.name == "PsychodelicCloud")
            {
                child.gameObject.GetComponent<ParticleSystem>().Stop();

            }
        }
    }

    private void activatePoison()
    {
        poison = true;
    }

    private void initiateCountDown()
    {
        countdown = true;
    }

    private void initParticleClouds()
    {
        foreach (Transform child in this.transform)
        {
            if (child.gameObject.name == "PsychodelicCloud")
            {
                child.gameObject.GetComponent<ParticleSystem>().Play();

            }
        }
    }

}
