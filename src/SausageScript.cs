/*
 * Offers the player an edible sausage that comes back after a delay. Entering the trigger while
 * the sausage is uneaten and the player is not fearless shows the key tip. Update then bobs the
 * tip and, on F, hides the Sausage sprite, applies SausageEatenEffect with invincibilityTime,
 * plays the particles and marks it eaten. While eaten, Update adds up frame time, and
 * respawnSausage restores the sprite once respawnTime has passed.
 */
using UnityEngine;

public class SausageScript : MonoBehaviour
{
    public BalthazarController b;
    public FollowPlayerCamera c;
    private Vector3 keyTipOriginalPos;
    private GameObject keyTip;
    public bool eaten;
    public int sceneNumber;
    public GameObject lookingAt; //used in the level editor to know which object is related to the sausage (is the one to be eaten)
    private bool balthazarIsNear;

    private float respawnCounter;
    public float invincibilityTime = 3;
    public float respawnTime = 3;




    public void OnTriggerEnter2D(Collider2D collision){
        // balthazarIsNear is only set here, so a player still inside the trigger when the sausage
        // returns must leave and re-enter to see the tip again.
        if(collision.gameObject.name == "Balthazar" && !eaten && !b.fearless){
            balthazarIsNear = true;
            enableKeyTip();
        }
    }

    private void enableKeyTip(){
        keyTip.GetComponent<SpriteRenderer>().enabled = true;
    }

    public void OnTriggerExit2D(Collider2D collision){
        if(collision.gameObject.name == "Balthazar" && !eaten){
            balthazarIsNear = false;
            disableKeyTip();
        }
    }

    private void disableKeyTip(){
        keyTip.GetComponent<SpriteRenderer>().enabled = false;
    }

    // Start is called before the first frame update
    void Start(){
        // Any b set in the inspector is replaced by the scene's Balthazar.
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
        foreach(Transform t in this.transform){
            if(t.gameObject.name == "ToolTip"){
                keyTip = t.gameObject;
                keyTipOriginalPos = keyTip.transform.localPosition;
            }
            if(t.gameObject.name == "SausageParticleSystem"){
                // Stopped here so the particles show only once the sausage is eaten.
                t.gameObject.GetComponent<ParticleSystem>().Stop();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(balthazarIsNear && !eaten && !b.fearless){
            floatKeyTip();
            if(Input.GetKeyDown(KeyCode.F)){
                balthazarIsNear = false;
                disableKeyTip();
                
                 foreach(Transform t in this.transform){
                    if(t.gameObject.name == "Sausage"){
                        t.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                        // The effect is applied once for each child named Sausage.
                        b.applyEffect(new SausageEatenEffect(invincibilityTime));
                    }
                    if(t.gameObject.name == "SausageParticleSystem"){
                        t.gameObject.GetComponent<ParticleSystem>().Play();
                    }
                }
                eaten = true;
            }
        }else if(eaten){
            // Example: with respawnTime 3, the sausage reappears on the first frame after more
            // than 3 seconds have been summed.
            respawnCounter += Time.deltaTime;
            if(respawnCounter > respawnTime){
                respawnSausage();
            }
        }
        
        
    }

    private void respawnSausage(){
        respawnCounter = 0;
        eaten = false;
        foreach(Transform t in this.transform){
            if(t.gameObject.name == "Sausage"){
                t.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    private void floatKeyTip(){
        // Only y moves, by 0.2 above and below the recorded local height; z is forced to 0.
        keyTip.transform.localPosition = new Vector3(keyTip.transform.localPosition.x, keyTipOriginalPos.y + Mathf.Sin(Time.time*3) * 0.2f, 0);
    }
}
