/*
 * Patrolling enemy that walks along platforms, turns at ledges and walls, and chases Balthazar
 * when he is close, level with it and reachable over open ground. AttackBehaviour starts the
 * attack animation when he is within attackThreshold and reachable. Attack then keeps moving
 * through MoveBehaviour while it waits for the engaging animation, enables the attack collider
 * once, and waits for the attack to end. isBalthazarReachable checks horizontal range and vertical
 * alignment, then samples the path for floor and walls.
 */
using UnityEngine;

public class Boar : Enemy
{
    /// <summary>
    /// Set on each MoveBehaviour call from isBalthazarReachable; true switches movement from
    /// patrolling to heading toward Balthazar.
    /// </summary>
    public bool boarChasingBalthazar = false;
    /// <summary>
    /// While true, MoveBehaviour only keeps the sprite flipped; a reachable Balthazar clears it.
    /// </summary>
    public bool waitforBalthazar = false;
    public float chaseThreshold = 5;
    /// <summary>
    /// Maximum vertical gap for a chase; it is tighter than the 0.2 check in AttackBehaviour, so
    /// 0.1 is the limit that applies to attacks too.
    /// </summary>
    private float chaseThresholdY = 0.1f;
	public override void AttackBehaviour()
    {
        float dis = distanceToBalthazar();

        if(dis<=attackThreshold)
        {
            Vector3 directionV = b.transform.position - transform.position;
            if(Mathf.Abs(directionV.y) < 0.2f && isBalthazarReachable(Mathf.Abs(directionV.x), Mathf.Sign(directionV.x)))
            {
                a.SetTrigger("Attacking");
                attacking = true;
            }
        }
        
    }
    public override void Attack()
    {
        Vector3 directionV = b.transform.position - transform.position;
            // Movement runs on every Attack call, so the boar does not stop while attacking.
            MoveBehaviour();
                if (!engageAttackCollider)
                {
                    checkForAttackEngagingAnimation();
                }
                else if(!activeAttackCollider)
                {
                    activeAttackCollider = true;
                    enableAttackCollider();
                }
                else
                {
                    waitForAttackToEnd();
                }
    }
    public override void Start()
    {
        base.Start();


    }

    void Update()
    {
    }
    public override void MoveBehaviour()
    {
        Flip(direction);
        float dir = Mathf.Sign(b.transform.position.x - this.transform.position.x);
        float dis = Mathf.Abs(b.transform.position.x - this.transform.position.x);
        if (isBalthazarReachable(dis,dir))
        {
            boarChasingBalthazar = true;
            waitforBalthazar = false;
        }
        else
        {
            boarChasingBalthazar = false;
        }
        if (!waitforBalthazar)
        {


            if (!boarChasingBalthazar)
            {
                if (Mathf.Abs(r.velocity.y) < 0.001f)
                {
                    if (thereIsAPlatform(this.direction) && !thereIsAWall(direction))
                        move(direction);
                    else
                    {
                        direction *= -1;
                        Flip(direction);

                    }
                }
            }
            else
            {
                //I don't really know why I need to implement it this way, but it works better than just constant wannering back and forth
                if(dis>1.3f) //for some reason but threshold the boar was just "shivering", and moving really slowly
                {
                    direction = dir;
                }

                if (Mathf.Abs(r.velocity.y) < 0.01f)
                {
                    if (thereIsAPlatform(this.direction) && !thereIsAWall(direction))
                        move(direction);
                    else
                    {
                        direction *= -1;
                        Flip(direction);
                    }
                }
            }
        }
    }

    bool isBalthazarReachable(float dis, float dir)
    {
        if (dis <= chaseThreshold)
        {
            //then check if there's nothing in the way:
                if (Mathf.Abs(b.transform.position.y - this.transform.position.y) < chaseThresholdY)
                {
                    if(dis<0.5f)
                    {
                        return true;
                    }
            // Samples every quarter sprite width: with a sprite 2 wide and dis 3, vals is 6 and
            // inc is 0.5, so the points at offsets 0 to 2.5 toward Balthazar must each have floor
            // and no wall.
            float vals = dis/(GetComponent<SpriteRenderer>().sprite.bounds.size.x/4f);
            float inc = dis/vals;
            for (int i = 0; i < vals; i++)
            {
                Vector3 currl = new Vector3(this.transform.position.x + inc * i * dir, this.transform.position.y, 0);
                if (!thereIsAPlatformAtLoc(dir,currl) || thereIsAWallAtLocation(dir, currl))
                {
                    return false;
                }
            }
            return true;
                }


        }
        return false;
    }
}
