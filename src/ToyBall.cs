/*
 * Makes a carryable ball that pulls the player horizontally toward it. Holding down (S, DownArrow
 * or joystick button 2) inside its trigger toggles between grabbing and releasing. Grabbing
 * parents the ball to the player as a kinematic body; releasing reparents it under Characters and
 * tosses it. grabbedFlag blocks the next toggle until Update sees the key released. FixedUpdate
 * caps and damps speed, and collisions with enemies call getHit on them.
 */
using UnityEngine;

public class ToyBall : Attraction {
    
    public bool ballReached;
    private Rigidbody2D r;
    /// <summary>
    /// While held, isInRange returns false, so no attraction runs.
    /// </summary>
    public bool held;
    public bool grabbedFlag;
    public float speedCapX= 10;
    public float speedCapY= 10;
    public float attractionFactor = 1f;

    // Start is called before the first frame update
    public override void Start(){
        base.Start();
        r = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update(){
        checkForKeyRelease();
    }

    public override void FixedUpdate(){
        base.FixedUpdate();
        capBallSpeed();
        applyFriction();
    }

    private void checkForKeyRelease(){
        if(grabbedFlag){
            // Clearing grabbedFlag only on key release keeps a held key from grabbing and
            // releasing on alternate steps.
            if(Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.Joystick1Button2)){
                grabbedFlag = false;
            }
        }
    }


    public override bool isInRange(){
        if(held){
            return false;
        }
        return base.isInRange();
    }

    //CHecks for collision with enemies
    public void OnCollisionEnter2D(Collision2D collision){
        if(collision.gameObject.layer == LayerMask.NameToLayer("Enemies")){
            if(collision.gameObject.name == "LinuxTheFatCat"){
                // The cat boss is hit only when it is not playing Wounded, is not invincible and
                // the player is alive; the ball is then destroyed. Other enemies are hit and the
                // ball stays.
                if(!collision.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Wounded") && !collision.gameObject.GetComponent<CatBoss>().invincible && !b.dead){
                    collision.gameObject.GetComponent<Enemy>().getHit(gameObject);
                    reverseAttraction();
                    Destroy(gameObject);
                }
            }else{
                collision.gameObject.GetComponent<Enemy>().getHit(gameObject);
            }
            
        }
    }

    public void OnTriggerStay2D(Collider2D collision){
        if(collision.gameObject.name == "Balthazar"){
            BalthazarController b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
            if(!b.holdingBall){
                if(Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.Joystick1Button2)){
                    if(!grabbedFlag && !b.hanging){
                        balthazarGrabsBall();
                    }
                }
            }else{
                if(Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.Joystick1Button2)){
                    if(!grabbedFlag && !b.hanging){
                        balthazarReleasesBall();
                    }
                }
                
            }
            
            
        }
    }

    public void balthazarReleasesBall(){
        GetComponent<CircleCollider2D>().enabled = true;
        r.isKinematic = false;
        r.gravityScale = 1;
        transform.parent = GameObject.Find("Characters").transform;
        b.holdingBall = false;
        held = false;
        grabbedFlag = true;
        // Example: a player velocity of (3, 0) gives (4, 1); Mathf.Sign(0) returns 1, so a
        // standing player throws at (1, 1).
        GetComponent<Rigidbody2D>().velocity = b.r.velocity + new Vector2(Mathf.Sign(b.r.velocity.x)*1,1);
    }

    private void balthazarGrabsBall()
    {
        grabbedFlag = true;
        GetComponent<CircleCollider2D>().enabled = false;
        transform.parent = b.transform;
        r.velocity = new Vector2(0,0);
        r.isKinematic = true;
        r.gravityScale = 0;
        b.holdingBall = true;
        
        if(!b.gameObject.GetComponent<SpriteRenderer>().flipX){
            // When the player is not flipped the ball sits on the right at x 0.453; when flipped,
            // on the left.
            transform.localPosition = new Vector3(0.453f,0.04f,0);
        }else{
            transform.localPosition = new Vector3(-0.453f,0.04f,0);
        }
        held = true;
    }

    // Physics 
    private void applyFriction(){
        // This compounds per step: after 100 steps, 0.99^100 leaves about 37 percent of the speed.
        r.velocity *= 0.99f;
        r.angularVelocity *= 0.99f;
    }

    private void capBallSpeed(){
        Vector2 newV = r.velocity;
        if(r.velocity.y > speedCapY){
            newV.y = speedCapY;
        }
        if(r.velocity.x > speedCapX){
            newV.x = speedCapX;
        }
        r.velocity = newV;
    }

    public override void attractBalthazar(float d){
        if(!held){
            // Normalizing before dropping y weakens the pull with height. With the ball at (0,0)
            // and the player at (3,4) this gives (0.6, 0, 0), so the player is pushed by (-0.6, 0)
            // times attractionFactor, toward the ball.
            Vector3 attractionVector = (b.transform.position - transform.position).normalized;
            attractionVector.y = 0;
            b.applyExternalForce(-attractionVector*attractionFactor);
        }
    }

}
