using UnityEngine;

public class TreeTrunkRush : ForestSpecificScript
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

	public override void linkMobs ()
	{
		base.linkMobs ();
		FollowPlayerCamera c = GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>();
		// The camera follows the cloud anchor, not the hero, in this chase level.
		c.objectToFollow = GameObject.Find("EvilCloudCameraAnchor");
	}
	
	/// <summary>
	/// After each death the cloud is repositioned so the chase restarts.
	/// </summary>
	public override void onRespawn ()
	{
		GameObject.Find("EvilCloud").GetComponent<EvilCloud>().repositionAfterDeath();
	}

}
