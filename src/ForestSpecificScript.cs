/*
 * Base class for forest scenes. onAwake finds Balthazar and the GameLoop, then takes one of three
 * paths. With no Balthazar, it either loads saved data or lets the subclass create him. With more
 * than one Player-tagged object, it destroys a copy. Otherwise it links mobs, runs
 * balthazarArrived and moves him beside the passage he came through.
 */
using UnityEngine;


public class ForestSpecificScript : LevelSpecificScript
{

	public GameObject b;
	public GameObject g;

	public virtual bool isGameLoaded()
    {
        return false;
    }
	
    public virtual void setCameraConstrains()
	{

	}

	public override void onAwake()
    {
		base.onAwake ();

		b = GameObject.Find("Balthazar");
		g = GameObject.Find("GameLoop");
        if (b == null)
        {
            if (isGameLoaded())
            {
                loadBalthazarData();
                loadLevelData();
                linkMobs();
                balthazarLoaded();
            }
            else
            {
                createBalthazar();
            }
        } else if(GameObject.FindGameObjectsWithTag("Player").Length > 1)
		{
			GameObject duplicate = null;
			foreach(GameObject p in GameObject.FindGameObjectsWithTag("Player"))
			{
				if(!p.GetComponent<BalthazarController>().realOne)
				{
					duplicate = p;
				}				
			}	
			Destroy(duplicate);
			
			linkMobs ();
			balthazarArrived();
			placeBalthazarAtArrivalPoint();
		} else {
			linkMobs ();
			balthazarArrived ();
			placeBalthazarAtArrivalPoint ();
		}
    }

	


    public virtual void balthazarArrived()
    {
		bc.activeEffects.Clear();
        

    }

	public virtual void balthazarLoaded()
	{
		
	}

	public virtual void placeBalthazarAtArrivalPoint()
	{
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Passage"))
        {
            if (bc.arrivalSceneName == g.GetComponent<Passage>().sceneName)
            {
                // The passage's scalar direction scales a 1.5-unit x offset: direction 1 places
                // him 1.5 left of the passage. If several passages match, the last one found wins.
                bc.gameObject.transform.position = g.transform.position -  g.GetComponent<Passage>().direction  * new Vector3(1.5f,0,0);
            }

        }
	}

	public virtual void createBalthazar()
	{
		
	}

	
    private void loadLevelData()
    {
    }

    private void loadBalthazarData()
    {
    }

    public override void onStart()
    {
        base.onStart();
    }

    public override void onUpdate()
    {
		base.onUpdate ();

    }
}
