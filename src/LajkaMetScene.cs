/*
 * Dialogue cutscene between SpaceBalthazar and Lajka. initializeScene turns off the follow camera,
 * freezes and stops the player, plays Lajka's Opening animation and queues all thought bubbles at
 * once. While the scene runs, the camera is moved toward the participants' average position.
 * endScene turns the follow camera back on with instant set, marks the scene ended and unfreezes
 * controls.
 */
using UnityEngine;

public class LajkaMetScene : Cutscene
{
    public SpaceBalthazar bb;
    public Lajka lm;
    public Color sColor = new Color(0.8f, 1f, 0.4f);

    public override void endScene()
    {
        GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>().enabled = true;
        GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>().instant = true;

        sceneEnded = true;
        bb.frozenControls = false;
    }

    public override void initializeScene()
    {
        GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>().enabled = false;
        GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>().instant = false;


        bb = GameObject.Find("SpaceBalthazar").GetComponent<SpaceBalthazar>();
        lm = GameObject.Find("Lajka").GetComponent<Lajka>();

        bb.frozenControls = true;

        // Zeroing velocity stops any motion carried in from before the scene while controls are
        // frozen.
        bb.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        this.participants.Add(bb);
        this.participants.Add(lm);

        lm.GetComponent<Animator>().SetTrigger("Opening");

        // Each line's last argument equals the previous line's last plus its second; e.g. 1.0 +
        // 3.0 = 4.0, then 4.0 + 3.0 = 7.0. Keep this chain when adding or retiming a line.
        bb.applyEffect(new ThoughtFloatingTextEvent("Whoa!?! Did not expect another dog here.", 3.0f, 1.0f, dColor));
        lm.applyEffect(new ThoughtFloatingTextEvent("Likewise. Name's Lajka.", 3.0f,4.0f, sColor));
        bb.applyEffect(new ThoughtFloatingTextEvent("Balthazar.", 2.0f, 7.0f, dColor));
        lm.applyEffect(new ThoughtFloatingTextEvent("Were you shot here by the Soviets too?", 3.0f, 9.0f, sColor));
        bb.applyEffect(new ThoughtFloatingTextEvent("Nope. I've lost my owner and I'm looking for him.", 3.0f, 12.0f, dColor));
        lm.applyEffect(new ThoughtFloatingTextEvent("Is he an astronaut?", 2.0f, 15.0f, sColor));
        bb.applyEffect(new ThoughtFloatingTextEvent("No, but there is a frisbee with his scent somewhere around here.", 3.0f, 17.0f, dColor));
        lm.applyEffect(new ThoughtFloatingTextEvent("True! I've seen it!", 2.0f, 20.0f, sColor));
        lm.applyEffect(new ThoughtFloatingTextEvent("You'll have to traverse the asteroid field though.", 3.0f, 22.0f, sColor));
        lm.applyEffect(new ThoughtFloatingTextEvent("Dangerous.", 2.0f, 25.0f, sColor));
        bb.applyEffect(new ThoughtFloatingTextEvent("I'll do whatever it takes.", 3.0f, 27.0f, dColor));
        lm.applyEffect(new ThoughtFloatingTextEvent("Good luck Balthazar. Drop by sometime, it gets kinda lonely here.", 3.0f, 30.0f, sColor));
        bb.applyEffect(new ThoughtFloatingTextEvent("Thanks Laika!", 2.0f, 33.0f, dColor));
    }

    public override void ProcessScene()
    {
        base.ProcessScene();
    }

    public override void zoomCameraOnParticipants()
    {
        Vector3 pos = new Vector3(0, 0, 0);
        foreach(Mob m in participants)
        {
            pos += m.transform.position;
        }

        // With the two participants this is their midpoint; e.g. x positions 0 and 4 give 2.
        pos = pos * (1.0f / participants.Count);

        // A fixed depth keeps the camera at the same distance whatever the participants' z.
        pos.z = -8f;

        Camera c = GameObject.Find("MainCamera").GetComponent<Camera>();

        // Moves at most 0.1 units per call, so the camera glides to the midpoint over several
        // frames.
        c.transform.position = Vector3.MoveTowards(c.transform.position, pos, 0.1f);
    }
}
