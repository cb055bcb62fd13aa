/*
 * Ties the DisappearingPlatform components on its direct children into one bridge. Start flags
 * each one as usedByBridge. While the object named Balthazar stays in the trigger, every such
 * child is told to start disappearing on each physics step.
 */
using UnityEngine;

public class LinkedBridge : MonoBehaviour
{
    
    public void OnTriggerStay2D(Collider2D collision){
        if(collision.gameObject.name == "Balthazar"){
            foreach (Transform t in this.transform){
                if(t.gameObject.GetComponent<DisappearingPlatform>() != null){
                    t.gameObject.GetComponent<DisappearingPlatform>().startDisappearing(collision.gameObject);
                }
            }
        }
    }
    

    
    // Start is called before the first frame update
    void Start(){
        foreach (Transform t in this.transform){
            if(t.gameObject.GetComponent<DisappearingPlatform>() != null){
                t.gameObject.GetComponent<DisappearingPlatform>().usedByBridge = true;
            }
        }
    }

    // Update is called once per frame
    void Update(){
    }
}
