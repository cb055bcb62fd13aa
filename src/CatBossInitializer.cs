/*
 * Starts the cat boss fight the first time Balthazar enters this object's trigger, then removes
 * itself. It marks Balthazar as fighting the boss and applies a taunt effect and a short camera
 * shake to him. It swaps the level music for the boss music and locks the camera to the arena. It
 * shows the boss health UI and calls the arena hydrant's checkpoint method.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

    /// <summary>
    /// Represents the initialization dummy gameobject for the cat boss encounter
    /// </summary>
    public class CatBossInitializer : MonoBehaviour
{



    /// <summary>
    /// Starts the boss fight when balthazar enters the trigger
    /// </summary>
    /// <param name="collision">Thrown by the physics engine</param>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Trigger detected
        if (collision.gameObject.name == "Balthazar")
        {
            BalthazarController b = collision.gameObject.GetComponent<BalthazarController>();
            b.fightingBoss = true;
            b.applyEffect(new BossTauntEffect(b));
            b.applyEffect(new CameraShakeEffect(1f, .03f, 0f));
            GameObject.Find("BossFightMusic").GetComponent<AudioFadeScript>().fadeIn = true;
            // A pending fade-in on the level music is cleared before fade-out is set, so the
            // manager is not left with both flags on.
            if (GameObject.Find("MusicManager").GetComponent<AudioFadeScript>().fadeIn)
            {
                GameObject.Find("MusicManager").GetComponent<AudioFadeScript>().fadeIn = false;
            }
            GameObject.Find("MusicManager").GetComponent<AudioFadeScript>().fadeOut = true;
            GameObject.Find("BossFightMusic").GetComponent<AudioSource>().Play();

            setCameraConstrains();
            activateUIBossElements();
            GameObject.Find("BossFightHydrant").GetComponent<Hydrant>().peeOnCheckPoint();
            // Destroying the trigger object makes the whole setup run at most once.
            UnityEngine.Object.Destroy(this.gameObject);
        }




    }

    /// <summary>
    /// Sets camera limitations
    /// </summary>
    private void setCameraConstrains() {

        FollowPlayerCamera c = GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>();
        // The arena spans 17.45 units horizontally: Xmin 348.0001 to Xmax 365.4501, with the top
        // capped at 20.39.
        c.constrainXmin = 348f + 0.0001f;
        c.constrainYmax = 20.39f;
        c.constrainXmax = 348f + 17.45f + 0.0001f;
    }

    private void activateUIBossElements() {
        // CatBoss.getHit later swaps these three hearts to the empty sprite as the boss loses
        // health.
        GameObject.Find("LifeHeart1").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("LifeHeart2").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("LifeHeart3").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("BossLabel").GetComponent<Text>().enabled =true;
        GameObject.Find("LifeBox").GetComponent<SpriteRenderer>().enabled = true;
    }

    private void Start()
    {

    }

    private void Update()
    {

    }
}
