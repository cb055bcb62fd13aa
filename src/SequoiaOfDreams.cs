/*
 * Spawns a visible Balthazar at a fixed start position, links mobs and marks the stick as already
 * pulled, without calling the base createBalthazar.
 */
using UnityEngine;

public class SequoiaOfDreams : ForestSpecificScript
{
	public Vector3 startpos = new Vector3(17.95602f, 10f, 0);
	
	public override void createBalthazar ()
	{
		b = GameObject.Instantiate (Resources.Load<GameObject>("Prefabs/Characters/Balthazar"));
		b.name = "Balthazar";
		b.transform.position = startpos;
		b.GetComponent<SpriteRenderer>().color += new Color(0f,0f,0f,1f);
		this.linkMobs();
		b.GetComponent<BalthazarController>().StickPulledFromTheRock = true;
	}
}
