/*
 * Spawns a fully visible Balthazar at the GameLoop's respawn location when the scene starts
 * without him, then links mobs. The other overrides only forward to the base class, and the empty
 * Start and Update do nothing.
 */
using UnityEngine;

public class TheStickTomb : ForestSpecificScript
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void createBalthazar()
    {
        base.createBalthazar();
        b = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Characters/Balthazar"));
        b.name = "Balthazar";
        Color c = b.GetComponent<SpriteRenderer>().color;
        c.a = 1f;
        b.transform.position = g.GetComponent<GameLoop>().respawnlocation;
        b.GetComponent<SpriteRenderer>().color = c;
        linkMobs();

    }

    public override void onStart()
    {
        base.onStart();
    }

    public override void onAwake()
    {
        base.onAwake();
    }

    public override void onUpdate()
    {
        base.onUpdate();
    }
}
