/*
 * Creates a fully visible Balthazar at the GameLoop's respawn location when the scene starts
 * without him, then links the mobs. The g used here is set by the base onAwake before
 * createBalthazar runs.
 */
using UnityEngine;

public class DangerousWoodsScript : ForestSpecificScript
{
    public override void onStart()
    {
        base.onStart();


    }

    public override void createBalthazar()
    {
		base.createBalthazar ();
        b = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Characters/Balthazar"));
        b.name = "Balthazar";
		Color c = b.GetComponent<SpriteRenderer>().color;
		c.a = 1f;
        b.transform.position = g.GetComponent<GameLoop>().respawnlocation;
        b.GetComponent<SpriteRenderer>().color = c;
		
		linkMobs ();

    }
	

    public override void onUpdate()
    {
        base.onUpdate();
    }

    public override void onAwake()
    {
        base.onAwake();
    }

}
