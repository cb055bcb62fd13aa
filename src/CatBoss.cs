using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Represents the controller for the brain of the cat boss
/// </summary>
public class CatBoss : Enemy
{
    public int health = 3;

    public List<GameObject> waves;

    public bool fightInitialized = false;

    public bool invincible = false;

    public float reactionTime = 4f;

    public float reactionTimeCounter = 0f;

    public float scareRange = 5f;

    public float waveSpeed = 0.05f;

    public bool defeated = false;

    public bool emitting = false;

    private float emitCycleCounter = 0.0f;

    public float projectileCatSpeed = 1f;

    public float catLimit = 9f;

    public float catCount = 0f;

    public Vector3 originalPosition;



    private float lostHealthParam = 0f;

    public int originalHealth = 3;

    /// <summary>
    /// Heart sprites are looked up by name in getHit, so health starts from originalHealth here and
    /// must stay in step with the three LifeHeart objects.
    /// </summary>
    public override void Start()
    {
        base.Start();
        this.originalPosition = this.transform.position;
        this.waves = new List<GameObject>();
        this.waves.Add(GameObject.Find("CatWaveEffect"));
        this.waves.Add(GameObject.Find("CatWaveEffect1"));
        this.waves.Add(GameObject.Find("CatWaveEffect2"));
        this.waves.Add(GameObject.Find("CatWaveEffect3"));
        this.health = originalHealth;
    }

    /// <summary>
    /// Emits the three sequential scare waves
    /// </summary>
    public void emitScareWaves()
    {
        // The counter only grows, so after 1.5 s every wave keeps growing each tick; the 0.5 s
        // offsets only stagger the first start of each wave.
        emitCycleCounter += Time.deltaTime;
        float counter = 0f;
        foreach (var w in waves)
        {

            if (emitCycleCounter > counter)
            {
                w.transform.localScale += new Vector3(waveSpeed, waveSpeed, 0.01f);
            }
            // A wave that passes scareRange in x snaps back to a tiny scale and grows again, so
            // the waves loop for as long as emitting stays true.
            if (w.transform.localScale.x > scareRange) w.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            counter += 0.5f;
        }
    }


    /// <summary>
    /// Detects the collision with the offscreen platform
    /// </summary>
    /// <param name="collision">Thrown by the physics engine</param>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Door")
        {
            collision.gameObject.GetComponent<DoorShatter>().shatter = true;
        }

    }


    /// <summary>
    /// Detects collisions with the environment
    /// </summary>
    /// <param name="collision">Thrown by the physics engine</param>
    public void OnCollisionEnter2D(Collision2D collision)
    {
        /// Stop on ground contact
        if (collision.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            r.velocity = new Vector2(0f, 0f);
        }
    }

    /// <summary>
    /// Spawns a cat of balthazar
    /// </summary>
    private void spawnCat()
    {
        // Initial geometrical parameters
        Vector3 diff = b.transform.position - this.transform.position;
        float distanceToBalthazar = diff.magnitude;
        // Fixed launch offset used inside the square root and the air-time formula; it is not read
        // from the scene.
        float originalHeight = -5f;
        float targetHeight = diff.y;
        float g = Mathf.Abs(Physics2D.gravity.y);

        // The jitter is applied after targetHeight is copied, so only the horizontal spread is
        // affected; the vertical offset changes nothing below.
        diff.x += UnityEngine.Random.Range(-2f, 2f);
        diff.y += UnityEngine.Random.Range(-1f, 1f);

        float initialVerticalVelocity = 0f;
        float outAirTime = 0f;

        if (targetHeight > 0)
        {
            // Example with g = 9.81, targetHeight = 2: sqrt(2*9.81*2 + 25) ≈ 8.0, so outAirTime ≈
            // |8.0 + 5| / 9.81 ≈ 1.33 s.
            initialVerticalVelocity = Mathf.Sqrt(2 * g * targetHeight + Mathf.Pow(originalHeight, 2));
            outAirTime = Mathf.Abs((initialVerticalVelocity - originalHeight) / g);
        }
        else
        {
            // When the target is level or below, the throw uses a fixed upward speed of 4 and the
            // air time grows with the drop height.
            initialVerticalVelocity = 4f;
            outAirTime = (initialVerticalVelocity + Mathf.Sqrt(2 * (g * Mathf.Abs(targetHeight) + 2 * 4f))) / g;
        }

        // outAirTime is always positive in both branches, so this division never divides by zero.
        float horizontalVelocity = diff.x / outAirTime;


        GameObject cat = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Enemies/CatProjectile"));
        cat.transform.position = this.transform.position;
        cat.transform.parent = GameObject.Find("BossCats").transform;
        cat.GetComponent<Rigidbody2D>().velocity = new Vector2(horizontalVelocity, initialVerticalVelocity);
        // CatProjectile.OnDestroy takes this back off, so catCount counts the projectiles alive
        // right now.
        catCount++;

    }


    /// <summary>
    /// Deals with damage and effects of damaging
    /// </summary>
    /// <param name="g">The attacking gameobject, unused at this class</param>
    public override void getHit(GameObject g)
    {
        r.velocity = new Vector2(0f, 0f);
        // This is read before health goes down, so a hit at full health gives 0 and the following
        // hits give 0.2 and 0.4 off the reaction time.
        lostHealthParam = (this.originalHealth - health) * 0.2f;
        // The heart is chosen from health before it is decremented, so each hit empties one heart
        // and the hearts left match the health left.
        if (health == 3) GameObject.Find("LifeHeart1").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Enemies/CatBoss/catboss_nolife");
        if (health == 2) GameObject.Find("LifeHeart2").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Enemies/CatBoss/catboss_nolife");
        if (health == 1) GameObject.Find("LifeHeart3").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Enemies/CatBoss/catboss_nolife");

        if (health > 1)
        {
            health = health - 1;
            a.Play("Wounded");
        }

        else if (health == 1)
        {
            health = health - 1;
            a.Play("Wounded");
            for (int i = 0; i < activeEffects.Count; i++) activeEffects[i].onEnd();
            activeEffects.Clear();
            invincible = true;
            GameObject.Find("JumpIndicator").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("JumpIndicatorShadow").GetComponent<SpriteRenderer>().enabled = false;

            applyEffect(new CatBossJump(3f, 1.5f, true));
            catLimit *= 2f;
        }
        else if (health == 0)
        {
            foreach (Effect ef in activeEffects) ef.onEnd();
            fightInitialized = false;
            emitting = false;
            activeEffects.Clear();
            applyEffect(new CatBossDefeatedEffect());

        }


    }

    private void Update()
    {

    }

    /// <summary>
    /// Updates the kill zone, the scare waves and the boss actions
    /// </summary>
    public override void FixedUpdate()
    {
        /// Allow killzone collision during jump if is falling
        if ((GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("JumpEnd") || GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("JumpMiddle")) && r.velocity.y < 0)
        {
            GameObject.Find("KillZone").GetComponent<PolygonCollider2D>().enabled = true;
        }

        else
        {
            GameObject.Find("KillZone").GetComponent<PolygonCollider2D>().enabled = false;
        }

        if (emitting)
        {


            emitScareWaves();


        }

        ///If the boss fight has been engaged
        if (fightInitialized)
        {

            moveCatArrow();

            ///Wait for action reaction time before being able to act again
            if (reactionTimeCounter < reactionTime - lostHealthParam)
            {
                // The reaction timer is paused while the Wounded animation plays, so a hit pushes
                // the next action later.
                if (!a.GetCurrentAnimatorStateInfo(0).IsName("Wounded")) reactionTimeCounter += Time.deltaTime;
            }

            ///Act
            else
            {
                // The threshold is reactionTime - lostHealthParam. For example, reactionTime 2
                // with 0.4 lost means an action every 1.6 s of time outside the Wounded state.
                if (!a.GetCurrentAnimatorStateInfo(0).IsName("Wounded"))
                {
                    reactionTimeCounter = 0f;
                    takeAction();
                }

            }

        }

    }
    /// <summary>
    /// Takes an action with pre-determined probabilities
    /// </summary>
    private void takeAction()
    {

        // Roughly one third each: above 0.66 throws, or jumps or scares once catCount reaches
        // catLimit; above 0.33 scares; otherwise jumps, or throws once health is 0. A roll of
        // exactly 0 does nothing.
        float rn = UnityEngine.Random.Range(0f, 1f);
        if (rn > 0.66f)
        {
            if (catCount < catLimit)
            {
                ThrowCatsAtBalthazar();
                reactionTime = 3f;
            }

            else if (health > 0)
            {
                DestroyPlatform();
                reactionTime = 2f;
            }

            else
            {
                ScareAndShake();
                reactionTime = 2f;
            }
        }

        else if (rn > 0.33f)
        {
            ScareAndShake();
            reactionTime = 2f;

        }

        else if (rn > 0f)
        {
            if (health > 0)
            {
                DestroyPlatform();
                reactionTime = 2f;
            }

            else
            {
                ThrowCatsAtBalthazar();
                reactionTime = 1f;
            }
        }
    }

    private void SpawnPilotCat()
    {

        GameObject pilot = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Enemies/CatPilot"));
        pilot.transform.position = this.transform.position + new Vector3(0f, 1f, 0f);
    }

    /// <summary>
    /// Shows the arrow pointing at the cat when offscreen
    /// </summary>
    private void moveCatArrow()
    {
        UnityEngine.GameObject ArrowElement = UnityEngine.GameObject.Find("CatArrow");
        if (!isCatOnScreen())
        {
            float scaleFactor = UnityEngine.GameObject.Find("Canvas").GetComponent<Canvas>().scaleFactor;
            ArrowElement.GetComponent<SpriteRenderer>().enabled = true;
            UnityEngine.Vector3 direction = (this.transform.position - b.transform.position).normalized;
            // The arrow sits on the screen edge in the direction of the boss, scaled to 95% of the
            // half-screen and divided by the canvas scaleFactor so it stays in canvas units.
            Vector3 ArrowPosition = new Vector3(direction.x * 0.95f / scaleFactor * Screen.width / 2, direction.y * 0.95f / scaleFactor * Screen.height / 2, 0);
            ArrowElement.GetComponent<RectTransform>().localPosition = ArrowPosition;
            // The arrow sprite points up at zero rotation; Atan2(x, y) gives the angle measured
            // from the up axis.
            ArrowElement.transform.localRotation = Quaternion.Euler(0, 0, -Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg);
        }

        else
        {
            UnityEngine.GameObject.Find("HelpText").GetComponent<Text>().enabled = false;
            ArrowElement.GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// Returns true if the cat is in the game screen
    /// </summary>
    private bool isCatOnScreen()
    {
        // isVisible is also true when any camera renders the sprite, including the scene view in
        // the editor.
        return this.GetComponent<SpriteRenderer>().isVisible;
    }


    /// <summary>
    /// Action that starts the throwing animation and spawns the cats
    /// </summary>
    public void ThrowCatsAtBalthazar()
    {
        a.SetTrigger("Throw");
        spawnCat();
        spawnCat();
    }


    /// <summary>
    /// References an action of screen shaking
    /// </summary>
    public void ScareAndShake()
    {
        float shakeIntensity = 0.1f;
        // This local value shadows the scareRange field for this effect only; the wave reset limit
        // keeps using the field.
        float scareRange = 3f;
        initializeMeowAnimation();
        applyEffect(new CameraShakeEffect(3f, shakeIntensity, 0.5f));
        applyEffect(new CatBossScareEffect(3f, scareRange, 0.5f));
    }

    /// <summary>
    /// Start the animation of scaring and meowing
    /// </summary>
    private void initializeMeowAnimation()
    {
        a.SetTrigger("Scare");
    }

    /// <summary>
    /// Action that starts the jumping and platform destroy animation
    /// </summary>
    public void DestroyPlatform()
    {
        applyEffect(new CatBossJump(3f, 0.5f, false));

    }

}
