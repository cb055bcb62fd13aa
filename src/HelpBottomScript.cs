/*
 * While Balthazar stays in the trigger, shows this area's HelpText in the shared HelpText label
 * and pulses its alpha; leaving hides the label again. Colliders are matched by the object name
 * Balthazar.
 */
using UnityEngine;
using UnityEngine.UI; //this needds to be add to use UI

public class HelpBottomScript : MonoBehaviour
{

    public string HelpText = "test";

    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Balthazar")
        {
			Color c = GameObject.Find("HelpText").GetComponent<Text>().color;
			// Alpha swings between 0.45 and 0.95 as sin(5t) runs from -1 to 1.
			c.a = 0.7f + Mathf.Sin(Time.time * 5f)/4f;
			GameObject.Find("HelpText").GetComponent<Text>().color = c;
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Balthazar")
        {
            GameObject.Find("HelpText").GetComponent<Text>().enabled = false;
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Balthazar")
        {
            GameObject.Find("HelpText").GetComponent<Text>().enabled = true;          
            GameObject.Find("HelpText").GetComponent<Text>().text = HelpText;

        }
    }
    void Update()
    {
    }
}
