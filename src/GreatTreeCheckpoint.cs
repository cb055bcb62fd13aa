/*
 * Forest checkpoint that swaps between its unchecked and checked sprites and drives children by
 * name. TrunkBone is shown and, once checked, rotated one degree per frame; TrunkLight is set to
 * intensity 3 on checking. While the tree is unchecked, start and stopAnimatingPeePossibility show
 * the checked look and undo it. After the base pee logic, it applies an effect that changes the
 * camera constraints.
 */
using UnityEngine;

public class GreatTreeCheckpoint : Checkpoint
{
    public override void animateCheckedPoint()
    {
        base.animateCheckedPoint();

        // Rotates a fixed degree per frame, not per second, so spin speed follows the frame rate.
        foreach (Transform child in this.transform)
        {
            if (child.gameObject.name == "TrunkBone")
            {
                child.Rotate(0, 0, 1);

            }
        }
    }

    public override void changeCheckPointState()
    {
        base.changeCheckPointState();

        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Devices/ForestCheckpoint/ForestCheckpointChecked");

        foreach (Transform child in this.transform)
        {
            if (child.gameObject.name == "TrunkLight")
            {
                child.gameObject.GetComponent<Light>().intensity = 3;

            }

            if (child.gameObject.name == "TrunkBone")
            {
                child.gameObject.GetComponent<SpriteRenderer>().enabled = true;

            }
        }
    }

    public override void startAnimatingPeePossibility()
    {
        base.startAnimatingPeePossibility();

        if (checkPoint == false)
        {
            GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Devices/ForestCheckpoint/ForestCheckpointChecked");

            foreach (Transform child in this.transform)
            {
                if (child.gameObject.name == "TrunkBone")
                {
                    child.gameObject.GetComponent<SpriteRenderer>().enabled = true;

                }
            }

        }
    }

    public override void stopAnimatingPeePossibility()
    {
        base.stopAnimatingPeePossibility();

        // Skipped once checked, so leaving the area cannot put a checked tree back to the
        // unchecked sprite.
        if (checkPoint == false)
        {
            GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Devices/ForestCheckpoint/ForestCheckpoint");
            foreach (Transform child in this.transform)
            {
                if (child.gameObject.name == "TrunkBone")
                {
                    child.gameObject.GetComponent<SpriteRenderer>().enabled = false;

                }
            }
        }
    }

    public override void peeOnCheckPoint()
    {
        base.peeOnCheckPoint();

        // Runs after base.peeOnCheckPoint, so the checkpoint is already recorded and saved when
        // the camera effect is applied.
        setGroundLevel();
    }

    private void setGroundLevel()
    {
        FollowPlayerCamera fpc = GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>();
        GameLoop g = GameObject.Find("GameLoop").GetComponent<GameLoop>();

        BalthazarController b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
        b.applyEffect(new MoveCameraConstrainsEffect(b, fpc, g, this));
    }
}
