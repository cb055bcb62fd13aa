using UnityEngine;

public class TutorialAreas : MonoBehaviour {
   
    public void OnTriggerExit2D(Collider2D collision)
    {
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Logs only the area name; exit is not handled.
        Debug.Log(this.gameObject.name);


    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
