/*
 * Redraws the smarts bar filler whenever Balthazar's smarts value changes, revealing a share of
 * the filler texture proportional to smarts over maxSmarts. Start keeps a pixel copy of the filler
 * art so that hidden columns can be restored later.
 */
using UnityEngine;

public class SmartsBar : MonoBehaviour {

    public float smarts;
    public BalthazarController b;
    Texture2D originalTexture;
    Texture2D help;
    public float lastsmarts;

	// Use this for initialization
	void Start () {
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
        // GetPixels needs the texture to be read/write enabled in its import settings.
        help = Resources.Load<Sprite>("Sprites/UI/custom_smartsbarfiller").texture;
        originalTexture = new Texture2D(help.width, help.height);
        originalTexture.SetPixels(help.GetPixels());
	}
	
	// Update is called once per frame
	void Update () {
        smarts = b.smarts;
        if (smarts != lastsmarts)
        {
            updateSmartsBarUI();
        }
        lastsmarts = smarts;
	}

    void updateSmartsBarUI(){
        GameObject d = GameObject.Find("Filler");
        SpriteRenderer s = d.GetComponent<SpriteRenderer>();
        // Edits the Filler sprite's own texture in place.
        Texture2D t = s.sprite.texture;
        if (b.smarts <= b.maxSmarts)
        {
            
            float perc = b.smarts / b.maxSmarts;
            // Example: a 400-pixel texture at 25 of 100 smarts gives x 100, plus 50 makes 150, so
            // columns 0 to 150 show the art and the rest are cleared. Within 50 pixels of the end,
            // no padding is added.
            int x = (int)(t.width * perc);
            if (x < t.width - 50)
            {
                x += 50;
            }
            for (int i = 0; i < t.width; i++)
            {
                for (int j = 0; j < t.height; j++)
                {
                    if (i <= x)
                    {
                        t.SetPixel(i, j, originalTexture.GetPixel(i, j));
                    }
                    if (i > x)
                    {
                        t.SetPixel(i, j, new Color(0, 0, 0, 0));
                    }
                }
            }
                t.Apply();
        }
    }
}
