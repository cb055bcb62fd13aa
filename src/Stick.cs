/*
 * throwStick detaches the stick, turns its physics back on and launches it with a velocity scaled
 * by the charge, while the StickSprite child spins each frame. On hitting the Ground layer it
 * stops and straightens. It then joins the Ground layer and is used by an effector again so it can
 * serve as ground. It is frozen in place unless the surface is tagged StickPressure.
 */
using UnityEngine;

public class Stick : MonoBehaviour
{
    public bool stickthrown = false;

    //On impact it has to some how stop and just collide with the ground.
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            if (collision.gameObject.tag != "StickPressure")
            {
                GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            }
            this.transform.rotation = Quaternion.Euler(0, 0, 0);

            this.gameObject.layer = LayerMask.NameToLayer("Ground");

            stickthrown = false;

            this.GetComponent<BoxCollider2D>().usedByEffector = true;

            GetComponent<Rigidbody2D>().freezeRotation = true;

            foreach (Transform child in this.transform)
            {
                if (child.gameObject.name == "StickSprite")
                {
                    child.rotation = Quaternion.Euler(0, 0, 0);

                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (stickthrown == true)
        {
            foreach (Transform child in this.transform)
            {
                if (child.gameObject.name == "StickSprite")
                {
                    // Spins 8 degrees per frame only while stickthrown is set, which the ground
                    // hit clears.
                    child.Rotate(new Vector3(0, 0, 8));

                }
            }
        }
    }

    public void throwStick(float moveDir, float stickCharge)
    {
        if (stickCharge > 2.5f)
        {
            stickCharge = 2.5f;
        }

        // Charge is capped at 2.5 and then offset by 2, so it is at most 4.5; e.g. charge 1
        // becomes 3, giving a velocity of (±4.5, 6).
        stickCharge += 2;

        GameObject.Find("PickupArea").GetComponent<StickPickupArea>().stickGrabable = true;

        this.GetComponent<BoxCollider2D>().usedByEffector = false;
        this.GetComponent<Rigidbody2D>().isKinematic = false;
        this.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        this.transform.rotation = Quaternion.Euler(0, 0, 0);
        this.GetComponent<Rigidbody2D>().gravityScale = 1;
        this.GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Sign(moveDir) * stickCharge * 1.5f, stickCharge * 2);
        this.transform.parent = null;

        stickthrown = true;
    }

}
