using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Class of the attack of a standard enemy
/// </summary>
public class StandardAttack : MonoBehaviour
{
    private BalthazarController b;

    public void Start()
    {
        b = UnityEngine.GameObject.Find("Balthazar").GetComponent<BalthazarController>();
    }
    /// <summary>
    /// Checks if balthazar has been touched by the attack. Appliyng damage if needs.
    /// </summary>
    /// <param name="collision">Thrown by the physics engine</param>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Balthazar")
        {
            // The attack collider must be a child of an Enemy, since the parent Enemy is what gets
            // passed as the hitter.
            b.ohNoesGotHit(transform.parent.GetComponent<Enemy>());
        }
    }
}
