/*
 * Launches Balthazar upward when he enters this trigger while moving vertically. It cancels his
 * running rotation effects, pushes him up through externalForces and switches his animator to a
 * rolling jump. It also applies a spin lasting twice the time to the top of his arc.
 */
using UnityEngine;

public class BouncyObject : MonoBehaviour {

    public float bounceFactor = 3f;

    // Use this for initialization
    void Start () {
		
	}

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Balthazar")
        {
            BalthazarController b = collision.gameObject.GetComponent<BalthazarController>();
            
            if (Mathf.Abs(b.r.velocity.y) > 0)
            {
                BounceBalthazar(b);
                PlayBounceSound(b);
            }
        }
    }

    public void OnCollisionExit2D(Collision2D collision)
    {
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
    }

    private void PlayBounceSound(BalthazarController b)
    {

    }

    private void BounceBalthazar(BalthazarController b)
    {
        PurgeRotatingEffects(b);

        float bounceAmmount = bounceFactor * b.speedCapY;
        Vector2 bounceForce = new Vector2(0, bounceAmmount);

        if (Mathf.Abs(bounceAmmount) > b.speedCapY)
        {
            bounceAmmount = b.speedCapY;
        }

        // Time to the top of the arc is speed over gravity times gravityScale; e.g. speed 10,
        // gravity -9.81 and scale 1 give about 1.02 s, so the spin lasts about 2.04 s.
        float timeTillLanding = Mathf.Abs(bounceAmmount / (Physics2D.gravity.y * b.r.gravityScale));

        
        if (GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().SetBool("Bounce", true);
        }

        b.GetComponent<Animator>().Play(Animator.StringToHash("RollJumpMiddle"));
        b.GetComponent<Animator>().SetBool("Jumping", true);
        b.GetComponent<Animator>().SetBool("Bounce", true);

        b.applyEffect(new RotatingEffect(2.0f * timeTillLanding, b));

        b.grounded = false;
        b.externalForces += bounceForce;
    }

    /// <summary>
    /// Cancels each active effect with the ID RotationEffect and resets rotation, so a new spin
    /// does not stack on one from an earlier bounce.
    /// </summary>
    private void PurgeRotatingEffects(BalthazarController b)
    {
        foreach (Effect e in b.activeEffects)
        {
            if (e.getID() == "RotationEffect")
            {
                e.cancelEffect();
            }
        }

        b.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
