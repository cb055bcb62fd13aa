using UnityEngine;

/// <summary>
/// The player: walks with the Horizontal axis, jumps with Space, hangs on ropes, pees on
/// checkpoints with the use key F, carries and throws the stick, and dies and respawns.
/// </summary>
public class BalthazarController : Mob {

	public Rigidbody2D r;
	public float speed = 4f;
	public float jumpSpeed = 8f;
	public float speedCapY = 10f;
	public float smarts = 10f;
	public float maxSmarts = 10f;
	public float smartsRegain = 1f;

	public bool frozenControls;
	public bool grounded;
	public bool hanging;
	public Hangable hangedOnObject;
	public float delayCounter;
	public bool holdingBall;
	public bool fearless;
	public bool fightingBoss;
	public bool dead;
	public bool realOne;
	public string arrivalSceneName;
	public bool atCheckpoint;
	public GameObject checkpoint;
	public bool psychoPoisoned;
	public bool StickPulledFromTheRock;
	public int tickCount;
	public Vector2 externalForces;

	Stick stick;
	float stickGrabTime;
	float stickCharge = -1;
	bool drained;
	ParticleSystem scareParticles;
	ParticleSystem excitementParticles;
	Sprite heartSprite;

	void Awake () {
		r = GetComponent<Rigidbody2D>();
		a = GetComponent<Animator>();
		foreach(ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) {
			if(p.gameObject.name == "ScareParticleSystem") scareParticles = p;
			if(p.gameObject.name == "ExcitementParticleSystem") excitementParticles = p;
		}
	}

	// Use this for initialization
	void Start () {
		if(GameObject.Find("LifeHeart1") != null) {
			heartSprite = GameObject.Find("LifeHeart1").GetComponent<SpriteRenderer>().sprite;
		}
	}

	bool useKey(bool down) {
		return down ? Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Joystick1Button1) : Input.GetKeyUp(KeyCode.F) || Input.GetKeyUp(KeyCode.Joystick1Button1);
	}

	// Update is called once per frame
	void Update () {
		if(delayCounter > 0) {
			delayCounter -= Time.deltaTime;
		}
		if(frozen || frozenControls || dead) {
			return;
		}
		bool jumpKey = Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Joystick1Button0);
		if(hanging) {
			float h = Input.GetAxis("Horizontal");
			float v = Input.GetAxis("Vertical");
			if(v != 0) {
				hangedOnObject.jumpOffVertically(v);
			}
			if(jumpKey && h != 0) {
				hangedOnObject.jumpOffHorizontally(h);
			}
			else if(jumpKey) {
				hangedOnObject.fallOff();
			}
			return;
		}
		if(jumpKey) {
			Jump(true);
		}
		if(atCheckpoint && useKey(true) && checkpoint.GetComponent<Checkpoint>().checkPoint == false) {
			checkpoint.GetComponent<Checkpoint>().peeOnCheckPoint();
			applyEffect(new StopBeingAtCheckPointEffect());
		}
		// The stick's charge is the seconds the use key is held after it was grabbed.
		if(stick != null) {
			if(useKey(true) && Time.time > stickGrabTime) {
				stickCharge = 0;
			}
			else if(stickCharge >= 0) {
				stickCharge += Time.deltaTime;
			}
			if(useKey(false) && stickCharge >= 0) {
				stick.throwStick(GetComponent<SpriteRenderer>().flipX ? -1 : 1, stickCharge);
				stick = null;
				stickCharge = -1;
			}
		}
	}

	void FixedUpdate () {
		if(hanging) {
			r.velocity = Vector2.zero;
			externalForces = Vector2.zero;
		}
		else {
			if(frozen) {
				r.velocity = new Vector2(0, r.velocity.y);
			}
			else if(!frozenControls && !dead && (grounded || Input.GetAxis("Horizontal") != 0)) {
				// Each stuck tick slows him down; in the air without input he keeps his momentum.
				r.velocity = new Vector2(Input.GetAxis("Horizontal") * speed / (1 + tickCount), r.velocity.y);
			}
			r.velocity += externalForces;
			externalForces = Vector2.zero;
			r.velocity = new Vector2(r.velocity.x, Mathf.Clamp(r.velocity.y, -speedCapY, speedCapY));
			setSpriteDirection();
		}
		checkGrounded();
		if(!drained && smarts < maxSmarts) {
			smarts = Mathf.Min(maxSmarts, smarts + smartsRegain * Time.fixedDeltaTime);
		}
		drained = false;
	}

	/// <summary>
	/// Grounded while a solid Ground or falling platform collider is right under his feet and he is
	/// not rising; landing ends the jump and bounce.
	/// </summary>
	void checkGrounded() {
		BoxCollider2D c = GetComponent<BoxCollider2D>();
		Vector2 feet = (Vector2) transform.position + c.offset - new Vector2(0, c.size.y / 2f);
		int mask = 1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("FallingPlatforms");
		grounded = false;
		if(!hanging && r.velocity.y <= 0.01f) {
			foreach(RaycastHit2D h in Physics2D.BoxCastAll(feet, new Vector2(c.size.x * 0.9f, 0.05f), 0, Vector2.down, 0.05f, mask)) {
				if(!h.collider.isTrigger && h.collider.gameObject != gameObject) {
					grounded = true;
				}
			}
		}
		if(grounded) {
			a.SetBool("Jumping", false);
			a.SetBool("Bounce", false);
		}
	}

	public void setSpriteDirection() {
		SpriteRenderer s = GetComponent<SpriteRenderer>();
		bool wasFlipped = s.flipX;
		if(r.velocity.x > 0.01f) {
			s.flipX = false;
		}
		else if(r.velocity.x < -0.01f) {
			s.flipX = true;
		}
		// On a turn the ball or stick in his mouth moves to the side he now faces, as on a rope.
		if(s.flipX != wasFlipped) {
			ToyBall ball = GetComponentInChildren<ToyBall>();
			if(holdingBall && ball != null) {
				ball.transform.localPosition = mouth();
			}
			if(stick != null) {
				stick.transform.localPosition = mouth();
			}
		}
	}

	/// <summary>
	/// Where a held ball or stick sits: half a unit out on the side he faces.
	/// </summary>
	Vector3 mouth() {
		return new Vector3(GetComponent<SpriteRenderer>().flipX ? -0.5f : 0.5f, 0.2f, 0);
	}

	/// <summary>
	/// Jumps, from the ground only when needsGround; each jump hurts every tick stuck on him.
	/// </summary>
	public void Jump(bool needsGround) {
		if(needsGround && !grounded) {
			return;
		}
		r.velocity = new Vector2(r.velocity.x, jumpSpeed);
		grounded = false;
		a.SetBool("Jumping", true);
		foreach(Tick t in GetComponentsInChildren<Tick>()) {
			if(t.sticked) {
				t.hurtTick();
			}
		}
	}

	public void applyExternalForce(Vector2 f) {
		externalForces += f;
	}

	public void addTick() {
		tickCount++;
	}

	public void grabStick(Stick s) {
		stick = s;
		stickGrabTime = Time.time;
		stickCharge = -1;
		Rigidbody2D sr = s.GetComponent<Rigidbody2D>();
		sr.velocity = Vector2.zero;
		sr.isKinematic = true;
		sr.gravityScale = 0;
		s.transform.parent = transform;
		s.transform.localPosition = mouth();
		s.transform.rotation = Quaternion.Euler(0, 0, 0);
	}

	public bool mouthFree() {
		return stick == null && !holdingBall;
	}

	public void enableScareParticleSystem(float rate) {
		drained = true;
		if(!scareParticles.isPlaying) scareParticles.Play();
	}

	public void disableScareParticleSystem() {
		scareParticles.Stop();
	}

	public void enableExcitementParticleSystem(float rate) {
		drained = true;
		if(!excitementParticles.isPlaying) excitementParticles.Play();
	}

	public void disableExcitementParticleSystem() {
		excitementParticles.Stop();
	}

	public void ohNoesGotHit(Enemy e) {
		die(Mathf.Sign(transform.position.x - e.transform.position.x));
	}

	public override void die(float dir) {
		if(dead) {
			return;
		}
		dead = true;
		applyEffect(new BalthazarDiedEffect(this, dir));
	}

	/// <summary>
	/// Back at the last checkpoint, or else at the level's respawn location, still and upright.
	/// </summary>
	public void respawnBalthazar() {
		GameLoop gl = GameObject.Find("GameLoop").GetComponent<GameLoop>();
		if(hanging) {
			hangedOnObject.fallOff();
		}
		transform.position = gl.lastCheckPoint != null ? gl.lastCheckPoint.transform.position : gl.respawnlocation;
		transform.rotation = Quaternion.Euler(0, 0, 0);
		r.velocity = Vector2.zero;
		externalForces = Vector2.zero;
		GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>().enabled = true;
	}

	/// <summary>
	/// Resets a boss fight he died in: the boss back at its start with full health and hearts, and
	/// the thrown cats gone.
	/// </summary>
	public void cleanBossFight() {
		if(!fightingBoss) {
			return;
		}
		CatBoss boss = GameObject.Find("LinuxTheFatCat").GetComponent<CatBoss>();
		boss.transform.position = boss.originalPosition;
		boss.r.velocity = Vector2.zero;
		boss.health = boss.originalHealth;
		for(int i = 1; i <= 3; i++) {
			GameObject.Find("LifeHeart" + i).GetComponent<SpriteRenderer>().sprite = heartSprite;
		}
		foreach(Transform cat in GameObject.Find("BossCats").transform) {
			Destroy(cat.gameObject);
		}
	}
}
