/*
 * peeOnCheckPoint runs the overridable state change and records this checkpoint as the GameLoop's
 * last one. It then marks it checked and saves. Outside boss fights, it also freezes Balthazar for
 * a second and shows a well-done message. Once checked, every Update calls the overridable
 * animateCheckedPoint; the other hooks are empty here for subclasses to fill.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    public bool checkPoint;
    public bool bossfight;

    // Use this for initialization
    void Start()
    {

    }

    public virtual void peeOnCheckPoint()
    {
        changeCheckPointState();

        GameObject.Find("GameLoop").GetComponent<GameLoop>().lastCheckPoint = this;
        checkPoint = true;
        GameObject.Find("GameLoop").GetComponent<GameLoop>().saveGame();

        if (!bossfight)
        {
            animateWellDoneMessage();
        }
    }

    public virtual void animateWellDoneMessage()
    {
        BalthazarController b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();

        b.applyEffect(new FreezeEffect(1.0f, false));
        b.applyEffect(new AnimateWellDoneMessageEffect(3));
    }

    public virtual void startAnimatingPeePossibility()
    {

    }

    public virtual void stopAnimatingPeePossibility()
    {

    }

    public virtual void changeCheckPointState()
    {

    }

    public virtual void Update()
    {
        if (checkPoint == true)
        {
            animateCheckedPoint();
        }
    }

    public virtual void animateCheckedPoint()
    {

    }
}
