using UnityEngine;

/// <summary>
/// Represents the common parameters and behaviours of an Enemy character
/// </summary>
public class Enemy : Mob
{
    public float speed = 0.1f;

    public float direction = 1f;

    public BalthazarController b;

    public Rigidbody2D r;

    public bool attacking = false;

    public bool engageAttackCollider = false;

    public bool activeAttackCollider = false;

    public float attackThreshold = 0.8f;

    // Dying and Spawning
    public bool dead = false;


    // General Behaviour
    public string attackAnimationStateName = string.Empty;

    private bool moving = true;

    public virtual void Start()
    {
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
        r = GetComponent<Rigidbody2D>();
        a = GetComponent<Animator>();
        Flip(direction);

        GameObject.Find("GameLoop").GetComponent<GameLoop>().m.Add(this);
    }

    public virtual void specialHitEffect(BalthazarController b)
    {

    }

    /// <summary>
    /// Checks if balthazar have touched its attack collider and executes behaviour if it hasnt
    /// </summary>
    public virtual void FixedUpdate()
    {
        if (!dead)
        {
            /// Update takes an action only if is already on a plataform (not falling or something)
            if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) <= 0.01f)
            {
                /// If the enemy isnt attacking
                if (!attacking)
                {
                    /// Check if it is engaging an attack on balthazar
                    AttackBehaviour();

                    /// It is not engaging an attack, so carry on walking
                    if (!attacking) MoveBehaviour();
                }

                /// Deal with the Attack because it started
                else
                {
                    Attack();
                }
            }
        } 
    }

    /// <summary>
    /// Attack behaviour (currently for AI). Deals with activation of the enemy's attack collider.
    /// </summary>
    public virtual void Attack()
    {
        if (moving)
        {
            stopMoving();
        }

        /// Goes forward on attack if it hasnt hit balthazar yet, waiting to engage attack collider so it doesnt hit balthazar
        if (!engageAttackCollider)
        {

            checkForAttackEngagingAnimation();

        }

        /// Activates the attack collider passing through the frame confition
        else if (!activeAttackCollider)
        {
            activeAttackCollider = true;
            enableAttackCollider();
        }

        /// Applies the time condition of the attack animation
        else
        {
            waitForAttackToEnd();
        }
    }

    /// <summary>
    /// Applies damage on the instance
    /// </summary>
    /// <param name="g">Attacker object</param>
    public virtual void getHit(GameObject g)
    {
        float hitDirection = Mathf.Sign((this.transform.position - g.transform.position).x);
        die(hitDirection);
    }

    public override void die(float dir)
    {
        dead = true;
        applyEffect(new EnemyDied(this, dir));

    }

    /// <summary>
    ///  Goes the attack animation, finishing it and disabling the attack collider if it is playing. This allows balthazar to harm the enemy after the pass of the attack window.
    /// </summary>
    public void waitForAttackToEnd()
    {
        // Once the attack state is over, both the flags and the collider are reset, so the next
        // AttackBehaviour can start a new attack.
        if (!a.GetCurrentAnimatorStateInfo(0).IsName(attackAnimationStateName))
        {
            resetAttackFlags();
            disableAttackCollider();
        }
    }

    /// <summary>
    /// Disables the Attack Collider of the enemy, so it no longer hits balthazar
    /// </summary>
    public void disableAttackCollider()
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "AttackCollider")
            {
                child.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Geral reset of flags used for attack behaviour
    /// </summary>
    public void resetAttackFlags()
    {
        attacking = false;
        activeAttackCollider = false;
        engageAttackCollider = false;
    }

    /// <summary>
    /// Checks if the enemy is ready to activate its attack collider changing the flag engageAttackCollider
    /// </summary>
    public virtual void checkForAttackEngagingAnimation()
    {
        if (a.GetCurrentAnimatorStateInfo(0).IsName(attackAnimationStateName))
        {
            engageAttackCollider = true;
        }
    }

    /// <summary>
    /// Stops moving and playing animations
    /// </summary>
    public void stopMoving()
    {
        r.velocity = new Vector2(0, r.velocity.y);
        a.SetFloat("WalkingSpeed", 0f);
        moving = false;
    }

    /// <summary>
    ///Move behaviour (currently for AI) according to the map topology and obstacles
    /// </summary>
    public virtual void MoveBehaviour()
    {
        /// Enemy is grounded and walking
        if (Mathf.Abs(r.velocity.y) < 0.001f)
        {
            if (thereIsAPlatform(direction) && !thereIsAWall(direction))
            {
                move(direction);
            }

            /// Wants to move but has walls/holes on its path
            else
            {
                direction *= -1f;
                Flip(direction);
            }
        }
    }

    /// <summary>
    /// Let the enemy decide to attack based on its range to balthazar
    /// </summary>
    public virtual void AttackBehaviour()
    {
        float distance = distanceToBalthazar();

        ///Attack
        if (distance <= attackThreshold)
        {
            // Attacks only start when the player is less than 0.2 above the enemy, that is,
            // roughly on the same level or below.
            Vector3 diff = b.transform.position - transform.position;
            if (diff.y < 0.2f)
            {

                /// Face the enemy in the attack direction
                if (Mathf.Sign(diff.x) != direction)
                {
                    direction = Mathf.Sign(diff.x);
                    Flip(direction);
                }

                /// Starts Attack Sequence
                this.a.SetTrigger("Attacking");
                attacking = true;
            }
        }
    }

    /// <summary>
    /// Sets off the Attack Collider of the enemy, causing it to hit balthazar
    /// </summary>
    public void enableAttackCollider()
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "AttackCollider")
            {
                child.gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Returns the distance of the enemy and balthazar
    /// </summary>
    /// <returns>Square root of the Euclidean Distance of enemy and balthazar</returns>
    public float distanceToBalthazar()
    {
        // This returns the square root of the distance, so attackThreshold 0.8 means a real
        // distance of about 0.64.
        return Mathf.Sqrt((this.transform.position - b.transform.position).magnitude);
    }

    /// <summary>
    /// Checks for a wall on the enemy by a collider projection ahead of its feets
    /// </summary>
    /// <param name="direction">Direction to look for</param>
    /// <returns>Returns true if there is something blocking</returns>
    public bool thereIsAWall(float direction)
    {
        // The box starts half a unit ahead and is as tall as the collider, so any ground within
        // about 1 unit ahead counts as a wall.
        RaycastHit2D hit = Physics2D.BoxCast(transform.position + new Vector3(direction * 0.5f, 0f, 0f), new Vector2(0.1f, getColliderSizeY()), 0f, new Vector2(direction, 0f), 0.5f, (1 << LayerMask.NameToLayer("Ground")));

        if (hit.collider != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks for a wall at a given location (vector3) in a given direction, with the size of the attached collider
    /// </summary>
    /// <param name="direction">Horizontal Direction to cast</param>
    /// <returns>Returns true if there is something blocking</returns>
    public bool thereIsAWallAtLocation(float direction, Vector3 loc)
    {
        RaycastHit2D hit = Physics2D.BoxCast(loc + new Vector3(direction * 0.1f, 0f, 0f), new Vector2(0.1f, getColliderSizeY()), 0f, new Vector2(direction, 0f), 0.5f, (1 << LayerMask.NameToLayer("Ground")));

        if (hit.collider != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Invert the direction of the sprite sign if needed, as well as the attacks units
    /// </summary>
    /// <param name="direction">Direction to turn</param>
    public void Flip(float direction)
    {
        // direction must be exactly 1 or -1; any other value leaves the facing unchanged.
        if (direction == 1f)
        {
            GetComponent<SpriteRenderer>().flipX = false;
            foreach (Transform child in transform)
            {
                child.localScale = new Vector3(1f, 1f, 1f);
            }


        }

        if (direction == -1f)
        {
            GetComponent<SpriteRenderer>().flipX = true;
            foreach (Transform child in transform)
            {
                child.localScale = new Vector3(-1f, 1, 1);
            }
        }
    }

    /// <summary>
    /// Move the character in the given direction, setting its velocity to a given speed
    /// </summary>
    /// <param name="direction">Direction to move</param>
    public void move(float direction)
    {
        r.velocity = new Vector2(direction * speed, r.velocity.y);
        a.SetFloat("WalkingSpeed", speed);
        moving = true;
    }

    /// <summary>
    /// Verify if there is a platform ahead it is walking cast a box 1 unit away from his feet's center in the direction it is heading.
    /// </summary>
    /// <param name="direction">Direction ahead the enemy is heading</param>
    /// <returns>Returns true if there is a platform ahead the character</returns>
    public bool thereIsAPlatform(float direction)
    {
        // Subtracting -direction*0.4 moves the box 0.4 forward, and it sits 0.1 below the feet, so
        // it finds ground just ahead of the step.
        RaycastHit2D hit = Physics2D.BoxCast(transform.position - new Vector3(-direction * 0.4f, getColliderSizeY() / 2f + 0.1f, 0f), new Vector2(0.5f, 0.1f), 0f, new Vector2(direction, 0f), 0.1f, (1 << LayerMask.NameToLayer("Ground")));

        if (hit.collider != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Verify if there is a platform ahead of a gameobject assuming it is walking cast a box 1 unit away from his feet's center in the direction it is heading.
    /// </summary>
    /// <param name="direction">Direction ahead the enemy is heading</param>
    /// <param name="loc">Location (Vector3) of where is the character</param>
    /// <returns>Returns true if there is a platform ahead the character</returns>
    public bool thereIsAPlatformAtLoc(float direction, Vector3 loc)
    {
        RaycastHit2D hit = Physics2D.BoxCast(loc - new Vector3(-direction * 0.1f, getColliderSizeY() / 2f + 0.1f, 0f), new Vector2(0.1f, 0.1f), 0f, new Vector2(direction, 0f), 0.1f, (1 << LayerMask.NameToLayer("Ground")));

        if (hit.collider != null)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Returns the Y size of the attached Box collider
    /// </summary>
    /// <returns>Size of collider on the Y axis</returns>
    public float getColliderSizeY()
    {
        return GetComponent<BoxCollider2D>().size.y;
    }
}
