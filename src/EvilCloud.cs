using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Class for EvilCloud prefab
/// </summary>
public class EvilCloud : Hazard
{
    public float speed = 0.01f;

    private BalthazarController b;

    public float respawnHeight = 5f;

    public void Start()
    {
        b = GameObject.Find("Balthazar").GetComponent<BalthazarController>();
    }

    /// <summary>
    /// Repositions the evilcloud relative to the last checkpoint position.
    /// Used when balthazar dies
    /// </summary>
    public void repositionAfterDeath() {

        Checkpoint c = UnityEngine.GameObject.Find("GameLoop").GetComponent<GameLoop>().lastCheckPoint;

        if (c != null)
        {  
                transform.position = new Vector3(
                this.transform.position.x,
                c.transform.position.y + respawnHeight,
                0f);
        }

        else
        {
                transform.position = new Vector3(
                this.transform.position.x,
                UnityEngine.GameObject.Find("GameLoop").GetComponent<GameLoop>().respawnlocation.y + respawnHeight,
                0f);
        }
    }

    /// <summary>
    /// Updates the cloud movement and behaviour acording to the scene evolution
    /// </summary>
    public void FixedUpdate()
    {
        if (!b.dead)
        {
            this.transform.position += new Vector3(0f, -speed, 0f);

            setGroundLevel();
        }

        // Speed is recalculated even while the player is dead, so it matches the cloud's position
        // after repositionAfterDeath.
        recalculateSpeed();
    }

    /// <summary>
    /// Sets the cloud speed relative to the scene progress
    /// </summary>
    private void recalculateSpeed() {
        // Speed grows as the cloud descends. For example, at y = 200 it is 0.010 per tick, and at
        // y = 0 it is 0.010 + 10*0.001 = 0.020.
        this.speed = 0.010f + ((200f - this.transform.position.y) / 20f) * 0.001f;

    }

    /// <summary>
    /// Sets the minimum camera bottom vertical limit
    /// so the player have always to be going up on the level
    /// </summary>
    private void setGroundLevel() {

        FollowPlayerCamera camera = GameObject.Find("MainCamera").GetComponent<FollowPlayerCamera>();
        // The ground level is the camera's bottom edge under the cloud anchor, plus 4, using the
        // frustum height at distance 10.
        GameObject.Find("GameLoop").GetComponent<GameLoop>().groundLevel =
            GameObject.Find("EvilCloudCameraAnchor").transform.position.y - camera.calculateFrustrumHeight(
                10f) / 2f + 4f;
    }
}
