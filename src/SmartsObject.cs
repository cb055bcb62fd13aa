/*
 * Serves as the base for objects that act on the player's smarts. Start caches the
 * BalthazarController. isInRange requires the player to be unfrozen, inside separate x, y and z
 * ranges, and not blocked by Ground along the straight line. The helpers return the Euclidean
 * distance to the player and the length of the range box diagonal.
 */
using UnityEngine;

public class SmartsObject : MonoBehaviour
{
    public BalthazarController b;
    public float xRange = 5;
    public float yRange = 5;
    public float zRange = 1;

    public virtual void Start(){
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
    }

    public virtual bool isInRange(){
        Vector3 playerpos = GameObject.Find("Balthazar").transform.position;
        if(b.frozen){
            return false;
        }
        if(Mathf.Abs(playerpos.x-this.transform.position.x) > xRange){
            return false;
        }
        if(Mathf.Abs(playerpos.y-this.transform.position.y) > yRange){
            return false;
        }
        if(Mathf.Abs(playerpos.z-this.transform.position.z) > zRange){
            return false;
        }
        // Ground tagged TransparentToScares lets the scare through; any other Ground on the way
        // blocks it.
        foreach(RaycastHit2D h in Physics2D.RaycastAll(this.transform.position, playerpos-this.transform.position, Mathf.Sqrt((playerpos-this.transform.position).sqrMagnitude))){
            if(h.collider.gameObject.layer == LayerMask.NameToLayer("Ground")){ 
                if(h.collider.gameObject.tag != "TransparentToScares"){
                    return false;
                }
            }
        }
        return true;
    }

    public float getDistanceFromBalthazar(){
        Vector3 playerpos = GameObject.Find("Balthazar").transform.position;
        return Mathf.Sqrt((transform.position - playerpos).sqrMagnitude);
    }

    public float calculateRange(){
        // With the defaults 5, 5 and 1 this is sqrt(51), about 7.14.
        return Mathf.Sqrt((new Vector3(xRange,yRange,zRange)).sqrMagnitude);
    }
}
