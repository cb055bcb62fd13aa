/*
 * A Hazard whose collision handling only passes through to the base Hazard.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChocolateBlock : Hazard {


    public override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);

    }


}
