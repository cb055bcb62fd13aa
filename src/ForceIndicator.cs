using UnityEngine;

public class ForceIndicator : MonoBehaviour
{

    public float gaugeMeter;
    private GameObject fill;
    public float gaugeWidth;
    // Use this for initialization
    void Start()
    {
        // Gauge width is read once; the fill child must be named "GaugeFill" or fill stays null.
        gaugeWidth = GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        foreach (Transform t in transform)
        {
            if (t.gameObject.name == "GaugeFill")
            {
                fill = t.gameObject;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// fillRatio is 0..1. The left edge stays fixed: with w = 2 and fillRatio = 0.5, after 0.1
    /// inset w = 1.9 and x = -0.475.
    /// </summary>
    public void setGaugeMeter(float fillRatio)
    {
        float w = fill.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        w -= 0.1f;
        float x = -w * 0.5f + (w * fillRatio) * 0.5f;
        fill.transform.localPosition = new Vector3(x, 0, 0);
        fill.transform.localScale = new Vector3(fillRatio, 1, 1);
    }

    internal void enableGauge()
    {
        GetComponent<SpriteRenderer>().enabled = true;
        fill.GetComponent<SpriteRenderer>().enabled = true;
    }

    internal void disableGauge()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        fill.GetComponent<SpriteRenderer>().enabled = false;
    }
}
