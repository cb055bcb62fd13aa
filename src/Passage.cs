/*
 * Sends the player to another scene when the object named Balthazar first enters the trigger. It
 * applies a FreezeEffect and a ChangeSceneEffect for sceneName to the player found in Start, and
 * records the current scene name on it. It then adds direction to the player's x velocity, or
 * zeroes that velocity when freeze is set, and keeps the player alive through the scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Passage : MonoBehaviour
{
    public bool changing;
    public bool freeze;
    public string sceneName;
    public Vector3 arrival = new Vector3(0,0,0); // set the arriving coordinates
    [Tooltip("1 is right, -1 is left")]
    public int direction;
    private BalthazarController b;

    // Start is called before the first frame update
    void Start(){
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision){
        // changing is not cleared here, so each Passage instance fires only once.
        if(collision.gameObject.name == "Balthazar" && !changing){
            changing = true;
            b.applyEffect(new FreezeEffect(1, true));
            b.applyEffect(new ChangeSceneEffect(this.sceneName, 1));
            b.realOne = true;
            b.arrivalSceneName = SceneManager.GetActiveScene().name;
            if(!freeze){
                b.r.velocity += new Vector2(1*direction,0);
            }else{
                b.r.velocity = new Vector2(0,0);
            }
            
            DontDestroyOnLoad(b.gameObject);
            
        }
    }
}
