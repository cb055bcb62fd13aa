/*
 * Puts the object back at its starting position whenever it drifts vertically more than ythreshold
 * from it. It also sets a Boar's waitforBalthazar again if that flag was true at start.
 */
using UnityEngine;

public class RespawnScript : MonoBehaviour
{    public Vector3 originalPos;
    public float ythreshold;
    public bool waitEnemy;

    // Start is called before the first frame update
    void Start(){
        originalPos = transform.position;
        if(GetComponent<Boar>() != null){
            waitEnemy = GetComponent<Boar>().waitforBalthazar;
        }
        
    }

    // Update is called once per frame
    void Update(){
        // Example: with a start y of 2 and ythreshold 10, y -8.5 triggers a respawn, since |-10.5|
        // > 10.
        if(Mathf.Abs(transform.position.y - originalPos.y) > ythreshold){
            Respawn();
        }
    }

    private void Respawn(){
        transform.position = originalPos;
        if(GetComponent<Boar>() != null){
            if(waitEnemy){
                
                GetComponent<Boar>().waitforBalthazar = true;
            }
            
        }
    }
}
