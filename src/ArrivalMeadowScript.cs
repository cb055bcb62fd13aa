/*
 * Runs the arrival meadow's opening scene. When Balthazar is created fresh, he spawns invisible,
 * weightless and briefly frozen. Once portalOpen is true and no saved game is loaded, onUpdate
 * drops him in with gravity, an appear effect, a roll-jump animation and an upward push. If he
 * came through a passage or was loaded, balthazarArrived or balthazarLoaded marks him initialized,
 * so the intro never plays. onAwake also fits the camera's x limits between the passages.
 */
using UnityEngine;

public class ArrivalMeadowScript : ForestSpecificScript{

	internal bool portalOpen = false;
	public bool balthazarInitialized = false;
	
	 public override void balthazarArrived()
	{
		base.balthazarArrived ();
		balthazarInitialized = true;
		
	}

	public override void balthazarLoaded()
	{
		base.balthazarLoaded ();
		balthazarInitialized = true;
	}

    public override void onAwake()
    {
        base.onAwake();
        setCameraConstrains();
        this.initializeLevel();
	
    }

	/// <summary>
	/// The limits end 5 units inside the outermost passages: passages at x 10 and 80 give
	/// constrainXmin 15 and constrainXmax 75. With no passages, the camera limits are left as they
	/// were.
	/// </summary>
	public override void setCameraConstrains()
	{
		GameObject c = GameObject.Find ("MainCamera");
		FollowPlayerCamera cameracontrols = c.GetComponent<FollowPlayerCamera> ();
		float minpos = 1000000f;
		float maxpos = -1000000f;
		
		// Each passage narrows the camera range: minpos ends as the smallest x and maxpos as the
		// largest.
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("Passage"))
		{
			if(g.transform.position.x < minpos)
			{
				minpos = g.transform.position.x;
			}
			if(g.transform.position.x > maxpos)
			{
				maxpos = g.transform.position.x;
			}
			cameracontrols.constrainXmax = maxpos - 5f;
			cameracontrols.constrainXmin = minpos +  5f;
		}

	}
    
    public override void onStart()
    {

		base.onStart ();
        
    }

    /// <summary>
    /// Alpha 0 and gravityScale 0 keep him hidden and hanging in place until initializeBalthazar
    /// restores gravity 2 and applies the appear effect.
    /// </summary>
    public override void createBalthazar()
    {
		Debug.Log("aa");
        b = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Characters/Balthazar"));
        b.name = "Balthazar";
        b.GetComponent<BalthazarController>().applyEffect(new FreezeEffect(0.1f, true));
        Color c = b.GetComponent<SpriteRenderer>().color;
        c.a = 0f;
        b.GetComponent<SpriteRenderer>().color = c ;
        b.GetComponent<Rigidbody2D>().gravityScale = 0f;
		
		linkMobs ();
    }
	
	public override void linkMobs()
	{
		base.linkMobs ();
		gl.m.Add(GameObject.Find("Stag").GetComponent<Stag>());
	}
	
    private void loadBalthazarData()
    {
    }

    private void loadLevelData()
    {
    }

    private void initializeLevel()
    {

    }

    public override void onUpdate()
    {

        // Setting the flag first makes the intro run at most once.
        if (!balthazarInitialized && !isGameLoaded() && portalOpen)
        {

            balthazarInitialized = true;
            initializeBalthazar();
        }

    }


    private void initializeBalthazar()
    {
        GameObject b = GameObject.Find("Balthazar");
        b.GetComponent<Rigidbody2D>().gravityScale = 2f;
        b.GetComponent<BalthazarController>().applyEffect(new AppearEffect(0.8f));
        b.GetComponent<Animator>().Play("RollJumpMiddle");
        b.GetComponent<Animator>().SetBool("Jumping", true);
        float h = 5f;
        // Example: with gravity y of -9.81 and gravityScale 2, timetoapex = 5 / 19.62 ≈ 0.255 s,
        // so the spin lasts about 0.51 s.
        float timetoapex = Mathf.Abs(h / (Physics2D.gravity.y * b.GetComponent<Rigidbody2D>().gravityScale));
        b.GetComponent<BalthazarController>().applyEffect(new RotatingEffect(2f * timetoapex, b.GetComponent<BalthazarController>()));
        b.GetComponent<BalthazarController>().grounded = false;
        b.GetComponent<BalthazarController>().applyExternalForce(new Vector2(4f,h));
        // The position is set after the force, at a fixed point in this scene.
        b.transform.position = new Vector3(54.73f, 5.91f, 0);

    }

    public override bool isGameLoaded()
    {
        return false;
    }

}
