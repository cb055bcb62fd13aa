/*
 * Cutscene in which Balthazar thinks aloud that the path is blocked. On ending, it sets firstTime
 * on the BlockedMineEntrance's MineEntrance, which stops that entrance from starting a scene
 * again.
 */
using UnityEngine;

public class BlockedMinePathScene : Cutscene
{
    public Color sColor = new Color(0.8f, 1f, 0.4f);

    public override void endScene()
    {

        base.endScene();

        GameObject.Find("BlockedMineEntrance").GetComponent<MineEntrance>().firstTime = true;
    }

    public override void initializeScene()
    {
        base.initializeScene();

        participants.Add(GameObject.Find("Balthazar").GetComponent<BalthazarController>());
        b.applyEffect(new ThoughtFloatingTextEvent("The path is blocked. Damn!", 3.0f, 0.0f, dColor));

    }

    public override void ProcessScene()
    {
        base.ProcessScene();
    }
}
