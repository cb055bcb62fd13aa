/*
 * Builds uGUI elements in code: text objects with the shared font and a black outline, and sprite
 * backgrounds drawn pixel by pixel into new textures, each parented to a named canvas. Start loads
 * the font into the static f. initializeTextComponent, generateBackground(width, height) and
 * generateText read BaseUI.f.material, so this component must have started before any of them is
 * called. The remaining helpers keep an element on a 1366-wide screen and make text pulse when
 * called each frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CalleTix
{
	public class BaseUI : MonoBehaviour {
		
		public float alpha;
		/// <summary>
		/// Static, so one loaded font serves every BaseUI instance and the static helpers.
		/// </summary>
		public static Font f;
		// Use this for initialization
		void Start () 
	{
		initializeFont();
	}
	
	private void initializeFont()
	{
		f = (Font) Resources.Load("Fonts/SilomBol");
	}
	
	    // Update is called once per frame
	    void Update()
	    {
	
	    }
	
		
        /// <summary>
        /// Returns an empty, unparented object named Icons for the caller to fill.
        /// </summary>
        public GameObject generateEffectIcons()
        {
            GameObject g = new GameObject();
            g.name = "Icons";
            return g;
        }


        /// <summary>
        /// Text is a uGUI graphic, so AddComponent also gives the object a RectTransform. The font
        /// is loaded here, but its material comes from the static f.
        /// </summary>
        internal static void initializeTextComponent(GameObject g){
                Font f = (Font) Resources.Load("Fonts/SilomBol");
            g.AddComponent<Text>();
            g.GetComponent<Text>().text = string.Empty;
            g.GetComponent<Text>().font = f;
            g.GetComponent<Text>().fontSize = 20;
            g.GetComponent<Text>().font.material = BaseUI.f.material;
            g.AddComponent<Outline>();
            g.GetComponent<Outline>().effectColor = Color.black;
            g.GetComponent<Outline>().effectDistance = new Vector2(2, -2);
        }


        /// <summary>
        /// The caller's object must already carry a RectTransform and a SpriteRenderer, since both
        /// are fetched, not added. One pixel per unit makes the sprite width by height units,
        /// filled with half-transparent black.
        /// </summary>
        public void generateBackground(int width, int height, GameObject g)
        {

            g.transform.SetParent(GameObject.Find("UICanvas").transform);
            g.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            g.transform.localScale = new Vector3(1, 1, 1);
           
            g.GetComponent<SpriteRenderer>().sortingOrder = 250;
            Texture2D t = new Texture2D(width, height, TextureFormat.ARGB32, false);
            for (int x = 0; x < t.width; x++)
            {
                for (int y = 0; y < t.height; y++)
                {

                    t.SetPixel(x, y, new Color(0f, 0f, 0f, 0.5f));
                }
            }
            t.Apply();

            Sprite s = Sprite.Create(t, new Rect(0, 0, width, height), new Vector2(.5f, .5f), 1.0f);
            g.GetComponent<SpriteRenderer>().sprite = s;
            
        }



        public void generateBackgroundWithBorder(int width, int height, GameObject g)
        {

            g.transform.SetParent(GameObject.Find("UICanvas").transform);
            g.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            g.transform.localScale = new Vector3(1, 1, 1);

            g.GetComponent<SpriteRenderer>().sortingOrder = 250;
            Texture2D t = new Texture2D(width, height, TextureFormat.ARGB32, false);
            for (int x = 0; x < t.width; x++)
            {
                for (int y = 0; y < t.height; y++)
                {

                    // For width 100, columns 4 through 96 (and likewise for rows) get the
                    // half-transparent fill; the rest get the opaque border colour.
                    if (x > 3 && y > 3 && x < t.width - 3 && y < t.height - 3)
                        t.SetPixel(x, y, new Color(0f, 0f, 0f, 0.5f));
                    else
                        t.SetPixel(x, y, new Color(0.77254903f, 0.46666667f, 0.20784314f, 1));
                }
            }
            t.Apply();

            Sprite s = Sprite.Create(t, new Rect(0, 0, width, height), new Vector2(.5f, .5f), 1.0f);
            g.GetComponent<SpriteRenderer>().sprite = s;

        }
        


    /// <summary>
    /// Despite the name, this returns a text element with placeholder text on UICanvas and a
    /// matching half-transparent sprite behind it.
    /// </summary>
    public GameObject generateBackground(int width, int height)
        {
            ///
            //Text Element
            ///
            GameObject g = new GameObject("GenericUIElement");
            g.transform.parent = GameObject.Find("UICanvas").transform;
            g.AddComponent<Text>();
            g.GetComponent<Text>().text = "Test!";
            g.GetComponent<Text>().font = f;
            g.GetComponent<Text>().fontSize = 40;
            g.GetComponent<Text>().font.material = BaseUI.f.material;


            g.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
            g.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            g.transform.localScale = new Vector3(1, 1, 1);
            g.AddComponent<SpriteRenderer>();
            g.GetComponent<SpriteRenderer>().sortingOrder = 250;
            g.AddComponent<Outline>();
            g.GetComponent<Outline>().effectColor = Color.black;
            g.GetComponent<Outline>().effectDistance = new Vector2(2, -2);
            
            ///Generate Text background



            Texture2D t = new Texture2D(width, height, TextureFormat.ARGB32, false);
            for (int x = 0; x < t.width; x++)
            {
                for (int y = 0; y < t.height; y++)
                {

                    t.SetPixel(x, y, new Color(0f, 0f, 0f, 0.5f));
                }
            }
            t.Apply();

            Sprite s = Sprite.Create(t, new Rect(0, 0, width, height), new Vector2(.5f, .5f), 1.0f);
            g.GetComponent<SpriteRenderer>().sprite = s;

            return g;
        }




/// <summary>
/// Unlike the other builders, this one parents to Canvas rather than UICanvas and draws an opaque
/// black box with a one-pixel white frame. For width 4, only columns 1 and 2 are black.
/// </summary>
public GameObject generateText(int width, int height)
        {
            ///
            //Text Element
            ///
            GameObject g = new GameObject("GenericUIElement");
            g.transform.parent = GameObject.Find("Canvas").transform;
            g.AddComponent<Text>();
            g.GetComponent<Text>().text = "Test!";
            g.GetComponent<Text>().font = f;
            g.GetComponent<Text>().fontSize = 30;
            g.GetComponent<Text>().font.material = BaseUI.f.material;


            g.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
            g.AddComponent<SpriteRenderer>();
            g.GetComponent<SpriteRenderer>().sortingOrder = 20;
            ///Generate Text background



            Texture2D t = new Texture2D(width, height, TextureFormat.RGBA32, false);
            for (int x = 0; x < t.width; x++)
            {
                for (int y = 0; y < t.height; y++)
                {

                    if (x == 0 || y == 0 || x == width - 1 || y == height - 1)
                    {
                        t.SetPixel(x, y, new Color(1f, 1f, 1f, 1f));
                    }

                    else
                    {
                        t.SetPixel(x, y, new Color(0f, 0f, 0f, 1f));
                    }
                }
            }
            // The second false keeps the texture readable from script after upload.
            t.Apply(false, false);

            Sprite s = Sprite.Create(t, new Rect(0, 0, width, height), new Vector2(.5f, .5f), 1.0f);
            g.GetComponent<SpriteRenderer>().sprite = s;
            g.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            g.transform.localScale = new Vector3(1, 1, 1);

            g.AddComponent<Outline>();
            g.GetComponent<Outline>().effectColor = Color.black;
            g.GetComponent<Outline>().effectDistance = new Vector2(2, -2);
            return g;
        }





        /// <summary>
        /// Returns the smallest of the four edge distances: x 2 and y 10 in a 100 by 50 area give
        /// min(2, 10, 40, 98) = 2. The 900000 start is larger than any real distance.
        /// </summary>
        private float distanceFromBorder(int x, int y, int width, int height)
        {
            float min = 900000;
            float[] l = { x, y, height - y, width - x };
            foreach (float f in l)
            {
                if (f < min)
                {
                    min = f;
                }
            }
            return min;
        }

        /// <summary>
        /// Treats anchoredPosition.x as a fraction of a 1366-pixel screen width and slides the
        /// element back inside whichever edge it crosses. Example: with width 200 and anchored x
        /// 0.02, the centre is 27.32 and the left edge -72.68, so it moves 72.68 right. With
        /// anchored x 0.95, the right margin is 1366 - 1397.7 = -31.7, so it moves 31.7 left. Only
        /// one side is corrected per call.
        /// </summary>
        internal static void makeVisible(GameObject g)
        {

            RectTransform r = g.GetComponent<RectTransform>();
            float halfWidth = r.sizeDelta.x / 2;
            float scrCoords = r.anchoredPosition.x * 1366;

            float lefttscr = scrCoords - halfWidth;
            if (lefttscr < 0)
            {
                r.localPosition = r.localPosition - new Vector3(lefttscr, 0, 0);
            }
            else
            {
                float rightscr = 1366 - (scrCoords + halfWidth);
                if (rightscr < 0)
                {
                    r.localPosition = r.localPosition + new Vector3(rightscr, 0, 0);
                }
            }
        }

		
		/// <summary>
		/// When called once per frame, the scale swings between 0.8 and 1.2 while green and blue
		/// track |sin(10t)|, so the text flickers between red and white.
		/// </summary>
		internal void pulsateTextElement (GameObject g)
		{		
			g.transform.localScale = new Vector3(1f + Mathf.Sin(Time.time * 3f) /5f, 1f + Mathf.Sin(Time.time * 3f) /5f, 1f);
			Color b = Color.white;
			b.g = Mathf.Abs(Mathf.Sin(Time.time * 10f));
			b.b = Mathf.Abs(Mathf.Sin(Time.time * 10f));
			g.GetComponent<Text>().color = b;
		}
		
		/// <summary>
		/// Same scale pulse, leaving the text colour unchanged.
		/// </summary>
		internal void pulsateTextElementWithoutColor(GameObject g){
			g.transform.localScale = new Vector3(1f + Mathf.Sin(Time.time * 3f) /5f, 1f + Mathf.Sin(Time.time * 3f) /5f, 1f);
		}
		
	}
}
