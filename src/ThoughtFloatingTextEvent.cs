/*
 * Shows a thought over the affected object. After the delay, it creates a UI text box named
 * ThoughtBOX plus the object's name, types the text out over one second with pop sounds, and
 * re-anchors the box to the object's viewport position each tick. onApply loads the pop clip, and
 * if a box with that name already exists, it marks the effect for deletion and stops all
 * processing. onEnd destroys the box by name.
 */
using UnityEngine;
using CalleTix;

class ThoughtFloatingTextEvent : Effect
{
    string thought;
    float delay;
    public bool higher = false;
    public bool displayed = false;
    bool dontProcess = false;
    GameObject t;
    public Color tc;
    float lastletters;
    public ThoughtFloatingTextEvent(string thought, float duration, float delay, Color tc, bool higher=false)
    {
        description = "thought";
        this.higher = higher;
        this.thought = thought;
        this.delay = delay;
        // The lifetime includes the delay: delay 1 and duration 3 give 4 seconds, with the text
        // appearing at elapsed 1.
        this.duration = delay + duration;
        this.startDuration = this.duration;
        this.tc = tc;
    }
    public override void onDuration()
    {
        if(!dontProcess)
        {
            if(this.elapsed >= delay && !displayed)
            {
                displayed = true;
                createThoughtBox();
            }
            if(displayed)
            {
                addLetters();
                moveThoughtBox();
            }

        }
    }

    void addLetters()
    {
        // Reveals the whole text over one second after the delay; for a 20-character thought, 0.5
        // seconds in gives 10 characters.
        int charsint = (int)(thought.Length * ((elapsed-delay) / (1f)));
        // At least one character is shown, and the count is capped at the length so Substring
        // stays in range; reaching the full text stops the sound.
        if (charsint < 1)
            charsint = 1;
        if (charsint >= thought.Length)
        {
            charsint = thought.Length;
            GameObject.Find("GeneralSounds").GetComponent<AudioSource>().Stop();
        }
        // A pop plays only when new letters appeared and the previous pop has finished, so pops
        // don't restart mid-clip.
        if(charsint > lastletters && !GameObject.Find("GeneralSounds").GetComponent<AudioSource>().isPlaying)
            playPopSound();
        lastletters = charsint;
        t.GetComponent<UnityEngine.UI.Text>().text = thought.Substring(0, charsint);
    }
    void playPopSound()
    {
        GameObject.Find("GeneralSounds").GetComponent<AudioSource>().Play();
    }

    void  moveThoughtBox()
    {
        // The box is found by name on each tick; if it is missing, the anchors are left unchanged.
        GameObject thoughtbox = GameObject.Find("ThoughtBOX"+m.name);
        Vector3 poss = m.transform.position;
        if (thoughtbox != null)
        {
            Camera cam = Camera.main;
            thoughtbox.GetComponent<RectTransform>().anchorMin = cam.WorldToViewportPoint(poss);
            thoughtbox.GetComponent<RectTransform>().anchorMax = cam.WorldToViewportPoint(poss);
        }
        
    }

    void  createThoughtBox()
    {
        BaseUI UI = GameObject.Find("UI").GetComponent<BaseUI>();

        string text = this.thought;
        int[] calculatedBox = Helpers.calculateBoxForText(text);
        GameObject textobject = UI.generateText(calculatedBox[0], calculatedBox[1]);
        t = textobject;
        textobject.GetComponent<UnityEngine.UI.Text>().enabled = false;
        // This name is what moveThoughtBox, destroyThoughtBox and the duplicate check in onApply
        // look up, so each object name has one box.
        textobject.name = "ThoughtBOX"+m.name;
        textobject.GetComponent<UnityEngine.UI.Text>().text = text;
        textobject.GetComponent<UnityEngine.UI.Text>().color = this.tc;
        Vector3 poss = m.transform.position;
        Camera cam = Camera.main;

        // higher raises the box by 150 instead of 75 above the object's viewport point.
        if(higher)
        {
            (textobject.GetComponent<RectTransform>()).localPosition = cam.WorldToViewportPoint(poss)
                + new Vector3(0,150,0);
        }
        else
        {
            (textobject.GetComponent<RectTransform>()).localPosition = cam.WorldToViewportPoint(poss)
                + new Vector3(0, 75, 0);
        }
        textobject.GetComponent<RectTransform>().anchorMin = cam.WorldToViewportPoint(poss);
        textobject.GetComponent<RectTransform>().anchorMax = cam.WorldToViewportPoint(poss);
        BaseUI.makeVisible(textobject);
        // The text stays disabled until it has been positioned and made visible.
        textobject.GetComponent<UnityEngine.UI.Text>().enabled = true;
    }

    public override void onEnd()
    {
        
        destroyThoughtBox();
        base.onEnd();
    }


    void  destroyThoughtBox()
    {
        Destroy(GameObject.Find("ThoughtBOX" + m.name));
    }

    public override void onApply()
    {
        GameObject.Find("GeneralSounds").GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/Pop");

        //don't make multiple thought boxes
        if (GameObject.Find("ThoughtBOX" + m.name) != null)
        {
            // Setting dontProcess makes onDuration do nothing for this duplicate.
            this.delete = true;
            dontProcess = true;
        }
    }
}
