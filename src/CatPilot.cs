/*
 * Homing pilot cat that flies at Balthazar at a fixed speed and steers sideways around Ground
 * colliders in its path. Touching Ground or Balthazar triggers Explode. Explode sets the exploding
 * flag, stops the body and arms the child explosion collider. From then on Update stops chasing
 * and only waits for the animator to reach "Done" before destroying the object.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Class for the CatPilot prefab
/// </summary>
public class CatPilot : MonoBehaviour
{
    public Rigidbody2D r;

    public bool exploding = false;

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Ground") || collision.gameObject.name == "Balthazar")
        {
            Explode();
        }

    }


    /// <summary>
    /// Exectues the explode animation and explosion
    /// </summary>
    private void Explode()
    {
        // Setting this flag switches Update from chasing to waiting for the explosion animation to
        // finish.
        exploding = true;
        r.velocity = new Vector2(0, 0);
        GetComponent<Animator>().SetTrigger("Exploding");

        // Only direct children are checked, so the Explosion collider must sit one level below the
        // pilot.
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "Explosion")
            {
                child.gameObject.GetComponent<CircleCollider2D>().enabled = true;
            }
        }


    }

    private void Start()
    {
        // The public Rigidbody2D field is overwritten here with the attached body.
        r = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {

        /// While the pilot is chasing Balthazar

        if (!exploding)
        {
            // The distance to Balthazar is kept so that platforms farther away than him are
            // ignored when steering.
            Vector3 diff = UnityEngine.GameObject.Find("Balthazar").transform.position - this.transform.position;
            float originalDistance = diff.magnitude;
            r.velocity = diff.normalized;

            Vector2 size = GetComponent<BoxCollider2D>().size;
            float angle = transform.rotation.eulerAngles.z;
            // A box of the pilot's size and rotation is swept one unit along the current heading.
            RaycastHit2D[] hits = Physics2D.BoxCastAll(transform.position, size, angle, r.velocity, 1f);

            foreach (RaycastHit2D h in hits)
            {
                if (h.collider != null && h.collider.gameObject.layer == LayerMask.NameToLayer("Ground"))
                {

                    // Turn the direction to the platform
                    Vector3 diff2 = h.collider.gameObject.transform.position - this.transform.position;
                    float distToPlatform = diff2.magnitude;

                    if (distToPlatform < originalDistance)
                    {
                        // The vector to the platform's origin is rotated 90 degrees
                        // counter-clockwise and weighted by (1 - distance) * 5. At a distance of
                        // 0.6 the sideways push is 2, added to a unit heading.
                        diff2 = Quaternion.Euler(0f, 0f, 90f) * diff2;
                        diff2 = diff2.normalized * ((1 - distToPlatform) * 5f);

                        r.velocity += (Vector2)diff2;
                        // After renormalising, the loop breaks, so only the first qualifying hit
                        // steers the pilot.
                        r.velocity = r.velocity.normalized;
                        break;
                    }
                }
            }

            transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(r.velocity.y, r.velocity.x) * Mathf.Rad2Deg);


            // Heading is unit length here, so the pilot always moves at 3 units per second.
            r.velocity *= 3f;

            // Headings between 90 and 270 degrees point left, so the sprite is flipped vertically
            // to stay upright.
            if (transform.rotation.eulerAngles.z > 90 && transform.rotation.eulerAngles.z < 270)
            {
                GetComponent<SpriteRenderer>().flipY = true;
            }

            else
            {
                GetComponent<SpriteRenderer>().flipY = false;
            }
        }


        else
        {
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Done"))
            {
                UnityEngine.Object.Destroy(this.gameObject);
                Debug.Log("aa");
            }


        }


    }

}
