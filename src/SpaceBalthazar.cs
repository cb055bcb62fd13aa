/*
 * Controls a floating Balthazar. The horizontal axis turns an aim direction and the sprites with
 * it, and holding then releasing Space charges and adds a velocity impulse along that direction.
 * Leaving the camera's constraint box by a margin applies a death effect. Each frame, input is
 * read first and the bounds are checked after it. The charge builds in launchTime between key down
 * and key up, and the fuel flag scales one launch by fuelSpeed.
 */
using UnityEngine;

public class SpaceBalthazar : Mob {

	public bool launching;
	/// <summary>
	/// Grows by frame time only while below maxLaunchTime, so it can end slightly above it, and it
	/// is reset to 0 after each launch.
	/// </summary>
	public float launchTime;
	public float maxLaunchTime = 1f;
	public float spaceSpeed = 3f;
	public float vxmax = 5f;
	public float vymax = 5f;
	public float fuelSpeed = 2f;
	public ForceIndicator fi;
	public bool fuel;
	public GameObject dirArrow;
	/// <summary>
	/// Aim direction, starting straight up. It is rotated by the same angle as dirArrow each frame
	/// so the two stay in step.
	/// </summary>
	public Vector3 dirVector;

	public bool dead;

	public bool frozenControls;
	// Use this for initialization
	void Start () {
	
		dirArrow = GameObject.Find ("DirectionArrow");
		dirVector = new Vector3 (0, 1.0f, 0);

		fi = GameObject.Find ("ForceGauge").GetComponent<ForceIndicator> ();
		GameObject.Find ("GameLoop").GetComponent<GameLoop> ().m.Add (this);
	}
	
	// Update is called once per frame
	void Update () {
	
		processKeys ();
		processPhysics ();

		wentTooFar ();
	}

	void wentTooFar()
	{
		float distanceMax = GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ().constrainXmax;
		float distanceMin = GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ().constrainXmin;
		float distanceYMin = GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ().constrainYmin;
		float distanceYMax = GameObject.Find ("MainCamera").GetComponent<FollowPlayerCamera> ().constrainYmax;

		// Margin beyond the camera constraint box: with a constrainXmax of 20, death starts past x
		// = 27.
		float extra = 7.0f;
		if (this.transform.position.x > distanceMax + extra || 
		    this.transform.position.x < distanceMin - extra || this.transform.position.y > distanceYMax + extra ||
		    this.transform.position.y < distanceYMin - extra)
		{
			// While dead is true, no further death effect is applied. respawnSpaceBalthazar clears
			// the flag.
			if(dead == false)
				die();
		}
	}

	internal void respawnSpaceBalthazar()
	{
		// Puts Balthazar back at the GameLoop's respawnlocation and zeroes velocity so no launch
		// momentum carries over.
		transform.position = GameObject.Find ("GameLoop").GetComponent<GameLoop> ().respawnlocation;
		dead = false;
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0,0);
	}

	public void die()
	{
		applyEffect(new SpaceBalthazarDiedEffect(this));
	}

	void processPhysics()
	{

	}

	void processKeys()
	{
		// frozenControls blocks both aiming and launching, but not the bounds check in Update.
		if (frozenControls == false) {
			processArrowKeys();
			processLaunchKey ();
		}
	}

	void processLaunchKey()
	{
		if (launching == false) {
			if (Input.GetKeyDown (KeyCode.Space)) {
				launching = true;
				fi.enableGauge();
			}
		} else {
			if (launchTime < maxLaunchTime) {
				launchTime += Time.deltaTime;

				// The gauge gets the charge fraction: at launchTime 0.5 and maxLaunchTime 1, it
				// reads 0.5.
				fi.setGaugeMeter(launchTime /maxLaunchTime);
			}

			if (Input.GetKeyUp (KeyCode.Space)) {
				launching = false;
				fi.disableGauge();

				if(fuel)
				{
					// With fuel, the impulse is scaled again by fuelSpeed. A full 1 s charge adds
					// 1 × 3 × 2 = 6 units of speed along dirVector instead of 3, and the fuel is
					// used up on this launch.
					GetComponent<Rigidbody2D>().velocity += (Vector2) dirVector * launchTime * spaceSpeed * fuelSpeed;
					fuel = false;
					disableFuelCanister();
				}
				else
				{
					GetComponent<Rigidbody2D>().velocity += (Vector2) dirVector * launchTime * spaceSpeed;
				}



				// Reset only on release, so the next press starts charging from zero.
				launchTime = 0;
			}
		}
	}

	void disableFuelCanister()
	{
		GameObject.Find ("UIFuel").GetComponent<SpriteRenderer> ().enabled = false;
	}

	void processArrowKeys()
	{
		float rotationSpeed = 1.0f;

		float KeyValue = Input.GetAxis("Horizontal");
		if(KeyValue != 0)
		{
			// The arrow, dirVector and both sprites turn by the same -KeyValue × 2 degrees, so aim
			// and visuals stay aligned. A full right input turns them 2 degrees clockwise per
			// frame.
			dirArrow.transform.Rotate(new Vector3(0,0,-KeyValue) * rotationSpeed * 2);

			dirVector = Quaternion.Euler(new Vector3(0,0, -KeyValue * rotationSpeed * 2)) * dirVector;


			GameObject.Find("BalthazarInside").transform.Rotate(new Vector3(0,0,-KeyValue) * rotationSpeed * 2);
			
			GameObject.Find ("SpaceSuit").transform.Rotate (new Vector3 (0, 0, -KeyValue) * rotationSpeed * 2);
		}
	}



}
