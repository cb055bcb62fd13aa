/*
 * Implements a rotating or swinging line the player can hang from. Entering the trigger snaps the
 * player near the segment running from this transform to its LineTip child, parents the player to
 * the line and turns its gravity off. While hanging, FixedUpdate drains smarts and drops the
 * player when they run out. Jumping or falling off goes through exitRope, which disables the
 * line's collider for half a second so the trigger does not catch the player again at once.
 */
using UnityEngine;

public class ToyLine : Hangable {

    public float rotationSpeed = 3;
    public bool pendulum;
    public bool drain;

    public float attractFactorX = 1;
    public float attractFactorY = 1;
    public float pendulumMaxAngle = 30;
    private float pendulumDirection = 1;
    private float colliderDelay;
    private bool colliderDisabled;



    public override void jumpOffHorizontally(float moveDir){
        // delayCounter is set to 0.3 on grabbing and to 1 after a jump here, so jumping off needs
        // the player's counter to have come down to zero.
        if(b.delayCounter <= 0){
            exitRope();
                b.Jump(false);
                b.delayCounter = 1;
        }
    }

    public override void fallOff(){
        exitRope();
    }

    private void exitRope(){
        b.gameObject.transform.parent = null;
                drain = false;
                b.hanging = false;
                b.hangedOnObject = null;
                b.a.SetBool("Hanging",false);
                b.r.gravityScale = 2;
                GetComponent<BoxCollider2D>().enabled = false;
                colliderDelay = 0.5f;
                colliderDisabled = true;
                b.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
    }

    public override void jumpOffVertically(float moveDir){
        // Climbs 0.05 local units per call, and only while input exceeds 0.5. Local y must stay
        // below the pivot at 0 and above the tip's local y, and smarts must be above 0.1. The
        // player is parented to this line, so both y values share one space.
        if(Mathf.Abs(moveDir) > 0.5f){
            Vector3 newPos = b.transform.localPosition + new Vector3(0,Mathf.Sign(moveDir)*0.05f,0);
            if(newPos.y < 0){    
                if(newPos.y > getTipLocal().y && b.smarts > 0.1f){
                    b.transform.localPosition = newPos;
                }
            }
        }
        

    }


    public void OnTriggerExit2D(Collider2D c){
    }
    public void OnTriggerStay2D(Collider2D collision){
    }
    public void OnTriggerEnter2D(Collider2D collision){
        if(collision.gameObject.name == "Balthazar" && b.smarts >= 0.1f && !b.hanging){
            
            drain = true;

            Vector3 nP = getNearestPointToLine(b.transform.position);
            
            Vector3 d = b.transform.position - nP; //Vector that point from nearestpoint to balthazar
            
            // Turns the player to face the line: flipX is set when they are on its right.
            if(b.transform.position.x > nP.x){
                if(!b.GetComponent<SpriteRenderer>().flipX){
                    b.GetComponent<SpriteRenderer>().flipX = true;
                }
            }else{
                if(b.GetComponent<SpriteRenderer>().flipX){
                    b.GetComponent<SpriteRenderer>().flipX = false;
                }
            }

            float xDisplacement = 0; 
            // Keeps the player at least 0.3 units sideways from the line: d.x 0.1 adds 0.2 on the
            // same side, and d.x 0 pushes right, since Mathf.Sign(0) is 1. Vertically the player
            // moves halfway to the nearest point.
            if(Mathf.Abs(d.x) <= 0.3f){
                xDisplacement = (0.3f - Mathf.Abs(d.x))*Mathf.Sign(d.x);
            }
            b.transform.position += new Vector3(xDisplacement,-d.y/2,0);
            if(b.holdingBall){
                float x = 1;
                if(b.GetComponent<SpriteRenderer>().flipX){
                    x = -1;
                }
                GameObject.Find("ToyBall").transform.localPosition = new Vector3(0.5f*x,0.2f,0);
            }

            
            b.gameObject.transform.parent = this.transform;
            b.r.gravityScale = 0;
            b.r.velocity = new Vector3(0,0);
            b.hanging = true;
            b.hangedOnObject = this;
            b.a.SetBool("Hanging",true);
            b.transform.rotation = transform.rotation;
            b.delayCounter = 0.3f;
            
        }
    }


    // Start is called before the first frame update
    public override void Start(){
        base.Start();
    }

    public override void FixedUpdate(){
        if(colliderDisabled){
            if(colliderDelay > 0){
                // Counts down the 0.5 seconds set in exitRope before turning the collider back on.
                colliderDelay -= Time.fixedDeltaTime;
            }else{
                GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        
        if(drain && isInRange()){
            drainSmarts(smartsDrainRate);
            if(b.smarts <= 0 && b.hanging){
                exitRope();
            }
            wasInRange = true;
        }if(wasInRange && !isInRange()){
            reverseAttraction();
        }
    }

    public override bool isInRange(){
        if(b.frozen){
            return false;
        }

        Vector3 npToLine = getNearestPointToLine(b.transform.position);
        // The radius is the length of the range box diagonal; with 5, 5 and 1 the player must be
        // within about 7.14 of the nearest point.
        if((b.transform.position - npToLine).sqrMagnitude > new Vector3(xRange, yRange, zRange).sqrMagnitude){
            return false;
        }
        return true;
    }

    //Given a point, it returns the nearest point that lies on the line
    public Vector3 getNearestPointToLine(Vector3 p){
        Vector3 bestSolution;
        Vector3 A = transform.position;
        Vector3 B = getTip();
        float sqrLengthAB = (A - B).sqrMagnitude;
        if(sqrLengthAB == 0)
            return B;
        //t represents my scalar in LineTipB - OriginB
        float t = Mathf.Max(0, Mathf.Min(1, Vector3.Dot(p - A, B - A) / sqrLengthAB));
        bestSolution = A + t * (B - A);
        return bestSolution;

    }

    public override void attractBalthazar(float d){
        base.attractBalthazar(d);
    }

    //Returns world position of tip
    public Vector3 getTip(){
        foreach(Transform t in this.transform){
           if(t.gameObject.name == "LineTip"){
               return t.position;
           }
        }
        // Without a LineTip child the world origin is returned.
        return new Vector3(0,0,0);
    }

    public Vector3 getTipLocal(){
        foreach(Transform t in this.transform){
           if(t.gameObject.name == "LineTip"){
               return t.localPosition;
           }
        }
        return new Vector3(0,0,0);
    }

    // Update is called once per frame
    void Update(){
        if(!pendulum){
            transform.Rotate(new Vector3(0,0,rotationSpeed));
        }else{
            float a = transform.rotation.eulerAngles.z;
            if( a > 180){ // convert 270 degrees into -90 , so Mathf.Abs works properly
                a = a - 360;
            }
            // Example: 330 becomes -30, which reaches -pendulumMaxAngle at the default 30 and sets
            // the direction back to +1.
            if(a >= pendulumMaxAngle){
                pendulumDirection = -1;
            }
            if(a <= -1*pendulumMaxAngle){
                pendulumDirection = 1;
            }
            float rotationFactor = 1;
            transform.Rotate(new Vector3(0,0,rotationFactor*rotationSpeed*pendulumDirection));
        }
        
    }
    public override void reverseAttraction(){ 
       base.reverseAttraction();    
    }
}
