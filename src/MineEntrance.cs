/*
 * Starts a cutscene when the player stands still inside the trigger, unless a scene is playing,
 * firstTime is set or the entrance is open. Scenes are chosen in list order by whichScene. Update
 * advances the active scene only while b.grounded is true and b.hanging is false, and clears
 * scenePlaying once the scene reports it has ended.
 */
using System.Collections.Generic;
using UnityEngine;


public class MineEntrance : MonoBehaviour
{

    BalthazarController b;
    public int whichScene;
    public bool open;
    public bool firstTime;

    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && scenePlaying == false && firstTime == false && open == false)
        {

            // Vertical speed at or below 0.01 counts as standing still, so a falling or jumping
            // player does not start a scene.
            if (Mathf.Abs(collision.gameObject.GetComponent<Rigidbody2D>().velocity.y) <= 0.01f)
            {
                scenePlaying = true;

                // whichScene advances on each start, so list entries play once in order; Start
                // adds one scene, so index 0 is the blocked-path scene.
                if (whichScene < scenes.Count)
                {
                    activeScene = scenes[whichScene];
                    whichScene += 1;
                }
            }
        }

    }

    public List<Cutscene> scenes;

    public Cutscene activeScene;

    public bool scenePlaying = false;


    void Start()
    {
        scenes = new List<Cutscene>();
        scenes.Add(new BlockedMinePathScene());

        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
    }

    void Update()
    {
        if (scenePlaying && b.grounded && b.hanging == false)
        {
            if (activeScene.sceneEnded == false)
            {
                activeScene.ProcessScene();

            }
            else
            {
                scenePlaying = false;
            }
        }

    }
}
