/*
 * Lets the player start the rocket. While something is in the trigger, a KeyTip child bobs up and
 * down. Pressing F applies RocketShipStartingEffect to Balthazar and hides the tip, and started
 * limits this to one launch.
 */
using UnityEngine;

public class SpaceShip : MonoBehaviour
{

    public BalthazarController b;
    public FollowPlayerCamera c;
    public bool started = false;
    Vector3 keyTipOriginalPos;
    GameObject keyTip;
    bool balthazarIsNear = false;
    float toggleDelay = 0.5f;
    float toggleTimer = 1.0f;

    /// <summary>
    /// Any collider entering or leaving sets the near flag and the tip's visibility; no tag or name
    /// is checked.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        balthazarIsNear = true;
        enableKeyTip();
    }

    private void enableKeyTip()
    {
        keyTip.GetComponent<SpriteRenderer>().enabled = true;

    }
    public void OnTriggerExit2D(Collider2D collision)
    {
        balthazarIsNear = false;
        disableKeyTip();

    }

    private void disableKeyTip()
    {
        keyTip.GetComponent<SpriteRenderer>().enabled = false;

    }



    // Use this for initialization
    void Start()
    {
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
        c = GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>();

        // keyTip must be found here before any trigger event uses it; its starting local y is kept
        // as the centre of the bob.
        foreach (Transform child in this.transform)
        {
            if (child.gameObject.name == "KeyTip")
            {
                keyTip = child.gameObject;
                keyTipOriginalPos = keyTip.transform.localPosition;
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (balthazarIsNear)
        {
            if (Input.GetKeyDown(KeyCode.F) && started == false)
            {
                startTheRocket();
            }

            if (started == false)
            {
                floatKeyTip();
            }
        }
    }

    private void startTheRocket()
    {
        started = true;
        disableKeyTip();
        b.applyEffect(new RocketShipStartingEffect());
    }

    private void floatKeyTip()
    {
        // Bobs 0.2 units either side of the original height, once about every 2.1 s (2π/3), and
        // sets local z to 0.
        keyTip.transform.localPosition = new Vector3(keyTip.transform.localPosition.x, keyTipOriginalPos.y + Mathf.Sin(Time.time * 3) * 0.2f, 0);
    }
}
