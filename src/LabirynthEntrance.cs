/*
 * Highlights a maze entrance while any collider overlaps its trigger and shows a bobbing ToolTip
 * child. While inside, the object named Balthazar can hold F to pass to the linked entrance. Start
 * records the tooltip's world position, the enter and exit callbacks swap the sprite and set the
 * tooltip flag, and Update moves the tooltip only while that flag is set. Once F sets entering,
 * this entrance sends no further LabirynthPassageEntry effect.
 */
using UnityEngine;

public class LabirynthEntrance : MonoBehaviour
{
    public LabirynthEntrance leadingTo;
    public bool entering;
    private Vector3 originalToolTipPos;
    public bool canEnter;
    public bool tooltip;

    public void OnTriggerExit2D(Collider2D collision){
        // Enter and exit react to any collider, not only the player.
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Environment/Forest/LabirynthEntrance");
        disableToolTip();
    }

    private void disableToolTip(){
        tooltip = false;
        foreach(Transform t in this.transform){
            if(t.gameObject.name == "ToolTip"){
                t.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D collision){
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Environment/Forest/LabirynthEntranceChecked");
        enableToolTip();
    }
    private void enableToolTip(){
        tooltip = true;
        foreach(Transform t in this.transform){
            if(t.gameObject.name == "ToolTip"){
                t.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }
    

    public void OnTriggerStay2D(Collider2D collision){
        if(collision.gameObject.name == "Balthazar" && !entering){
            canEnter = true;
            if(Input.GetKey(KeyCode.F)){
                entering = true;
                collision.gameObject.GetComponent<BalthazarController>().applyEffect(new LabirynthPassageEntry(leadingTo, this));
            }
        }
    }

    // Start is called before the first frame update
    void Start(){
        foreach(Transform t in this.transform){
            if(t.gameObject.name == "ToolTip"){
                originalToolTipPos = t.position;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(tooltip){
            moveToolTip();
        }
    }

    private void moveToolTip(){
         foreach(Transform t in this.transform){
            if(t.gameObject.name == "ToolTip"){
                // Bobs 0.2 units above and below the recorded position; Sin(Time.time*1.7) repeats
                // about every 3.7 seconds (2π/1.7).
                t.gameObject.transform.position = originalToolTipPos + new Vector3(0,0.2f*Mathf.Sin(Time.time*1.7f),0);
            }
        }
    }

}
