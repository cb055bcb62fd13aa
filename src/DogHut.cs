/*
 * Turns the hut into a one-time checkpoint for the object named SpaceBalthazar. On first trigger
 * contact it stops that body, shows the checked hut and bone sprites, and stores the hut position
 * as the GameLoop respawn location before saving. It then clamps the camera to an area around the
 * hut, and from then on Update spins the bone child.
 */
using UnityEngine;

public class DogHut : Checkpoint
{
    public bool checkpoint;

    // Update is called once per frame
    public void Update(){
        // Runs only after activation, turning each HutBone child one degree about z per rendered
        // frame.
        if(checkpoint){
            foreach(Transform t in this.transform){
                if(t.gameObject.name == "HutBone"){
                    t.Rotate(new Vector3(0,0,1));
                }
            }
        }
    }
    


    public void OnTriggerEnter2D(Collider2D collision){
        // The !checkpoint test makes activation happen only once; later contacts are ignored.
        if(collision.gameObject.name == "SpaceBalthazar" && !checkpoint){
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero; 
            checkCheckpoint();
        }
    }

    private void checkCheckpoint(){
        checkpoint = true;
        swapSprites();
        setRespawnPoint();
        moveConstrains();
    }

    private void moveConstrains(){
        FollowPlayerCamera c = GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>();
        // Worked bounds: a hut at (100, 4) limits the camera to x 100..130 and y -1..9.
        c.constrainXmax = this.transform.position.x + 30;
        c.constrainXmin = this.transform.position.x;
        c.constrainYmax = this.transform.position.y + 5;
        c.constrainYmin = this.transform.position.y - 5;
    }

    private void setRespawnPoint(){
        checkPoint = true;
        // respawnlocation is written before saveGame is called, so the save runs with the new
        // location already set.
        GameObject.Find("GameLoop").GetComponent<GameLoop>().respawnlocation = this.transform.position;
        GameObject.Find("GameLoop").GetComponent<GameLoop>().saveGame();
    }

    private void swapSprites(){
        this.GetComponent<SpriteRenderer>().enabled = false;
        foreach(Transform t in this.transform){
            if(t.gameObject.name == "HutChecked"){
                t.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
            if(t.gameObject.name == "HutBone"){
                t.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }
}
