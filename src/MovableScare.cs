/*
 * Adds ground patrol to a Scare. Each physics step runs the inherited emission and smarts logic
 * first. Unless fixedMovement is set, it then walks in the current direction while a box cast
 * finds Ground ahead and below and no Ground or Hazards wall lies ahead; otherwise it reverses
 * direction and mirrors the sprite.
 */
using UnityEngine;

public class MovableScare : Scare
{    

    public float speed = 0.1f;
    public Rigidbody2D r;
    public float direction = -1;
    public bool fixedMovement; // a movementScare cannot have the movableScare patrolling attached to it as well, if the fixedMovement flag is not disabled (shame!)


    // Start is called before the first frame update
    public override void Start(){
        base.Start();
        r = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    public override void FixedUpdate()
    {
        base.FixedUpdate();
        if(!fixedMovement){
            if(thereIsAPlatform(direction) && !thereIsAWall(direction)){
                move(direction);
            }else{
                direction = direction * -1;
                Flip();
            }
        }
    }

    private bool thereIsAWall(float direction)
    {
        // Shift binds tighter than |, so the mask covers both the Ground and Hazards layers.
        int layerMask = 1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("Hazards");

        RaycastHit2D hitInfo = Physics2D.BoxCast(transform.position - new Vector3(-direction*0.5f,0,0), new Vector2(0.1f,getColliderSizeY()/2),0,new Vector2(direction,0),0.1f,layerMask);
        if(hitInfo.collider != null){
            return true;
        }
        return false;
    }

    private void Flip(){
        GetComponent<SpriteRenderer>().flipX = !GetComponent<SpriteRenderer>().flipX;
    }

    private void move(float direction){
        // Only x is set, so the vertical velocity from gravity is kept.
        r.velocity = new Vector2(direction*speed,r.velocity.y);
    }

    private bool thereIsAPlatform(float direction){
        // The probe box starts half a unit ahead and 0.1 below the collider bottom: with direction
        // -1 and a collider height of 1 it starts at position + (-0.5, -0.6).
        RaycastHit2D hitInfo = Physics2D.BoxCast(transform.position - new Vector3(-direction*0.5f,(getColliderSizeY())/2 + 0.1f ,0), new Vector2(0.3f,0.1f),0,new Vector2(direction,0),0.1f,1 << LayerMask.NameToLayer("Ground") );
        if(hitInfo.collider != null){
            return true;
        }
        return false;
    }

    private float getColliderSizeY(){
        return GetComponent<BoxCollider2D>().size.y;
    }
}
