/*
 * Runs a 15-second rocket launch as stages in onDuration. First it walks Balthazar sideways to the
 * SpaceShip, then hides him, points the camera at the ship and plays the clouds. After waiting
 * launchTime seconds, it starts the fire, stops the clouds, reparents him and queues a change to
 * the AsteroidBork scene; after that the ship rises on every call. Controls freeze on apply, and
 * onEnd asks SpaceShipLoop to change level.
 */
using UnityEngine;

public class RocketShipStartingEffect : Effect
{
    private BalthazarController b;
    private FollowPlayerCamera c;
    private bool startInitialized = false;
    private bool launched = false;
    private float launchCounter = 0;
    private float launchTime = 3.0f;

    public RocketShipStartingEffect()
    {
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
        c = GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>();
        duration = 15.0f;
    }

    public override void onApply()
    {
        base.onApply();
        b.frozenControls = true;

    }

    public override void onDuration()
    {
        base.onDuration();
        if (Mathf.Abs(b.transform.position.x - GameObject.Find("SpaceShip").transform.position.x) > 0.01f)
        {
            // Sets a speed of one unit per second toward the ship, its sign taken from the side he
            // is on.
            b.GetComponent<Rigidbody2D>().velocity = new Vector2(-Mathf.Sign(b.transform.position.x - GameObject.Find("SpaceShip").transform.position.x), 0); 
            b.setSpriteDirection();
        }
        else if (startInitialized == false)
        {
            b.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            b.GetComponent<SpriteRenderer>().enabled = false;
            c.objectToFollow = GameObject.Find("SpaceShip");
            c.instant = true;

            startInitialized = true;

            this.startParticleSystems();
        }
        else if (launched == false)
        {
            // launchCounter adds frame time, so with launchTime 3 the launch comes just over three
            // seconds after he reaches the ship.
            if (launchTime < launchCounter)
            {
                launched = true;
                GameObject.Find("FireSystem").GetComponent<ParticleSystem>().Play();
                GameObject.Find("CloudSystem").GetComponent<ParticleSystem>().Stop();
                GameObject.Find("CloudSystem1").GetComponent<ParticleSystem>().Stop();

                b.transform.parent = GameObject.Find("Characters").transform;

                b.applyEffect(new ChangeSceneEffect("AsteroidBork", 4));
            }
            else
            {
                launchCounter += Time.deltaTime;
            }

        }
        else
        {
            moveRocket();
        }

    }

    private void moveRocket()
    {
        float h = GameObject.Find("SpaceShip").transform.position.y;

        // The background darkens with height: y 0 gives 1, y 500 gives 0.5 and y 1000 gives 0.
        float col = 1 - 1 * (h / 1000);

        GameObject.Find("BackgroundSky").GetComponent<SpriteRenderer>().color = new Color(col, col, col);

        // A fixed 0.1 step per call, so the rise speed follows the call rate.
        GameObject.Find("SpaceShip").transform.position += new Vector3(0, 0.1f, 0);

    }

    private void startParticleSystems()
    {
        GameObject.Find("CloudSystem").GetComponent<ParticleSystem>().Play();
        GameObject.Find("CloudSystem1").GetComponent<ParticleSystem>().Play();
    }

    public override void onEnd()
    {
        base.onEnd();
        GameObject.Find("SpaceShipLoop").GetComponent<SpaceShipThicket>().changeLevel();
    }


}
