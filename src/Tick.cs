using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Parasite enemy character
/// </summary>
public class Tick : MonoBehaviour
{
    public bool sticked = false;

    public bool GroundTick = true;

    public bool HangingTick = false;

    public bool launched = false;

    public Vector3 respawnPosition;

    public Vector3 originalTickPosition;

    private BalthazarController b;

    public float chaseX = 2f;

    public float chaseY = 2f;

    public float tickHealth = 3f;

    public void OnTriggerEnter2D(Collider2D c)
    {

    }

    /// <summary>
    /// Checks if the tick has touched balthazar while dashing
    /// </summary>
    /// <param name="collision">Thrown by the physics engine</param>
    public void OnCollisionEnter2D(Collision2D collision)
    {
        /// Stick to Balthazar if it has been launched
        if (collision.gameObject.name == "Balthazar" && launched)
        {
            // Only a launched tick sticks. A tick that is just resting and touches the player does
            // nothing.
            stickToBalthazar(GetComponent<Rigidbody2D>().velocity);
        }
        /// Go to the default layer where it can hit the floor
        else if (collision.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            launched = false;
            // After landing the tick returns to the Enemies layer; it is on Default only while in
            // flight (see launchTick).
            this.gameObject.layer = LayerMask.NameToLayer("Enemies");
        }
    }


    /// <summary>
    /// Makes the tick to physychally stick to balthazar increasing drag and affecting his abilities
    /// </summary>
    private void stickToBalthazar(Vector2 velocity)
    {
        GetComponent<BoxCollider2D>().enabled = false;
        // The kinematic body with no gravity and no collider rides along as a child of the player
        // at a fixed local offset.
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Rigidbody2D>().gravityScale = 0f;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        GetComponent<Rigidbody2D>().freezeRotation = true;
        sticked = true;
        transform.parent = b.transform;
        originalTickPosition = transform.localPosition;
        b.addTick();
    }

    private void Start()
    {
        b = UnityEngine.GameObject.Find("Balthazar").GetComponent<BalthazarController>();
        respawnPosition = transform.position;
    }

    /// <summary>
    /// Checks the position of the tick and launcher on balthazar if needed
    /// </summary>
    private void FixedUpdate()
    {
        ///If the tick has fallen, respawn it to the original position
        if (transform.position.y < -15f)
        {
            respawnTick();
        }

        if (!sticked)
        {
            /// Compute the distance to Balthazar
            float dx = Mathf.Abs(b.transform.position.x - this.transform.position.x);
            float dy = Mathf.Abs(b.transform.position.y - this.transform.position.y);

            /// Compute the direction of the tick towards balthazar
            float dirx = Mathf.Sign(b.transform.position.x - this.transform.position.x);
            float diry = Mathf.Sign(b.transform.position.y - this.transform.position.y);

            if (!launched)
            {
                ///Launches the tick towards balthazar if it is close enough
                if (GroundTick)
                {
                    // Only ground ticks launch, when the player is within chaseX and chaseY on
                    // both axes; hanging ticks never launch here.
                    if (dx < this.chaseX && dy < this.chaseY)
                    {
                        launchTick(dx, dy, dirx, diry);
                    }
                }
            }

            else
            {
                transform.Rotate(new Vector3(0f, 0f, 1f));
            }

        }
    }


    /// <summary>
    /// If the tick falls, the asset is respawned in its original position
    /// </summary>
    private void respawnTick()
    {
        GameObject tick = Instantiate(Resources.Load("Prefabs/Enemies/Tick") as GameObject);
        tick.transform.position = respawnPosition;
        tick.GetComponent<Tick>().respawnPosition = respawnPosition;
        Destroy(this.gameObject);
    }

    private void launchTick(float dx, float dy, float dirx, float diry)
    {
        launched = true;
        // The hop is fixed at 1 sideways and 5 upward, whatever the distance; dx, dy and diry are
        // not used.
        GetComponent<Rigidbody2D>().velocity = new Vector2(dirx * 1f, 5f);
        this.gameObject.layer = LayerMask.NameToLayer("Default");
    }

    internal void hurtTick()
    {
        tickHealth--;

        if (tickHealth <= 0f)
        {
            killTick();
        }
    }

    /// <summary>
    /// Detaches the tick from balthazar if it has enough hits
    /// </summary>
    public void killTick()
    {
        transform.parent = null;
        GetComponent<Rigidbody2D>().isKinematic = false;
        this.gameObject.layer = LayerMask.NameToLayer("Enemies");
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().gravityScale = 1f;
        GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Sign(Random.Range(-1f, 1f)) * 2f, 2f);
        // This undoes addTick from stickToBalthazar. The collider stays off, so the falling tick
        // cannot stick or hit again.
        b.tickCount--;
        UnityEngine.Object.DontDestroyOnLoad(this);

    }
}
