/*
 * Plate pressed by a Stick landing on it or by Balthazar standing on top, judged by relative
 * position. After delayTime seconds, each frame shrinks the box collider's height and offset
 * toward their minimums. Once the height is within 0.1 of minheight, the linked device is
 * activated once and Balthazar looks at it. This class never clears pressing, so the getsback
 * branch runs only while the plate is unpressed.
 */
using UnityEngine;


public class PressurePlate : MonoBehaviour
{

    public float pressed = 0;
    public float delayTime = 0.2f;
    public bool pressing = false;
    public bool activated = false;
    public ActivatedDevice a;
    float timeElapsed = 0;
    public bool getsback = false;
    public float speed = 0.1f;
    public float minheight = 0.6100382f;
    public float maxheight = 0.888751f;
    public float minoffset = -0.1749802f;
    public float maxoffset = -0.05062532f;

    public void OnCollisionEnter2D(Collision2D c)
    {
        GameObject g = c.gameObject;

        if (g.name == "Stick" && pressing == false)
        {
            // The stick must be more than 0.2 above the plate's centre and within 0.6 sideways, so
            // side hits do not press it.
            if (g.transform.position.y - this.transform.position.y > 0.2f)
            {
                if (Mathf.Abs(g.transform.position.x - this.transform.position.x) < 0.6f)
                {
                    pressing = true;
                    GetComponent<Animator>().SetTrigger("Press");
                }
            }
        }
    }

    public void OnCollisionStay2D(Collision2D collision)
    {
        GameObject g = collision.gameObject;

        if (g.name == "Balthazar")
        {
            // Balthazar needs a tighter fit: more than 0.5 above and within 0.3 sideways. In
            // OnCollisionStay2D this is rechecked every physics step while he touches the plate.
            if (g.transform.position.y - this.transform.position.y > 0.5f)
            {
                if (Mathf.Abs(g.transform.position.x - this.transform.position.x) < 0.3f)
                {
                    pressing = true;
                    GetComponent<Animator>().SetTrigger("Press");

                }

            }
        }
    }

    void Start()
    {

    }

    void Update()
    {
        if (pressing)
        {
            // timeElapsed keeps growing past delayTime, so PressPlate runs every frame after the
            // delay.
            timeElapsed += Time.deltaTime;
            if (timeElapsed > delayTime)
            {
                PressPlate();
            }
        }
        else
        {
            if (getsback)
            {
                // When the plate springs back, the collider grows back toward the raised values.
                Vector2 newsize = GetComponent<BoxCollider2D>().size;
                Vector2 newoffset = GetComponent<BoxCollider2D>().offset;

                newsize.y = Mathf.MoveTowards(newsize.y, maxheight, speed);
                newoffset.y = Mathf.MoveTowards(newoffset.y, maxoffset, speed);
                GetComponent<BoxCollider2D>().size = newsize;
                GetComponent<BoxCollider2D>().offset = newoffset;
            }
        }
    }

    private void PressPlate()
    {
        BalthazarController b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();

        Vector2 newsize = GetComponent<BoxCollider2D>().size;
        Vector2 newoffset = GetComponent<BoxCollider2D>().offset;

        // Each frame moves at most speed; e.g. from 0.888751 with speed 0.1, the height is within
        // 0.1 of 0.6100382 after two frames and reaches it on the third.
        newsize.y = Mathf.MoveTowards(newsize.y, minheight, speed);
        newoffset.y = Mathf.MoveTowards(newoffset.y, minoffset, speed);

        // activated latches, so the device fires only once even though PressPlate keeps running.
        if (Mathf.Abs(newsize.y - minheight) < 0.1f && a != null && activated == false)
        {
            a.activate();
            activated = true;
            b.applyEffect(new LookAtObjectEffect(2f, a.gameObject));
        }

        GetComponent<BoxCollider2D>().size = newsize;
        GetComponent<BoxCollider2D>().offset = newoffset;
    }

    private void UnPressPlate()
    {
        Vector2 newsize = GetComponent<BoxCollider2D>().size;
        Vector2 newoffset = GetComponent<BoxCollider2D>().offset;

        newsize.y = Mathf.MoveTowards(newsize.y, maxheight, 0.01f);
        newoffset.y = Mathf.MoveTowards(newoffset.y, maxoffset, 0.01f);

        GetComponent<BoxCollider2D>().size = newsize;
        GetComponent<BoxCollider2D>().offset = newoffset;
    }

}
