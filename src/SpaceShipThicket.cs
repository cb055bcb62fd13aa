/*
 * Spawns Balthazar the same way as SequoiaOfDreams, at its own start position. On arrival it also
 * moves him there, but the base onAwake then runs placeBalthazarAtArrivalPoint, which moves him
 * again if a passage matches. changeLevel reparents Balthazar under Characters.
 */
using UnityEngine;

public class SpaceShipThicket : ForestSpecificScript
{
	public Vector3 startpos = new Vector3(5f, 10f, 0);
	
	public override void createBalthazar ()
	{
		b = GameObject.Instantiate (Resources.Load<GameObject>("Prefabs/Characters/Balthazar"));
		b.name = "Balthazar";
		b.transform.position = startpos;
		b.GetComponent<SpriteRenderer>().color += new Color(0f,0f,0f,1f);
		this.linkMobs();
		b.GetComponent<BalthazarController>().StickPulledFromTheRock = true;
	}
	
    public override void balthazarArrived()
	{
		base.balthazarArrived ();
		b.transform.position = startpos;
	}
	
	public void changeLevel(){
        GameObject.Find("Balthazar").transform.parent = GameObject.Find("Characters").transform;
	}
}
