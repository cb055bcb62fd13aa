using UnityEngine;
using UnityEngine.SceneManagement;

    /// <summary>
    /// Represents the brain of the projectile cat used in the boss encounter.
    /// </summary>
    public class CatProjectile : MonoBehaviour
{
    public Rigidbody2D r;

    public bool landed = false;

        /// <summary>
        /// Decrements the number of cats remaining in the fight
        /// </summary>
        public void OnDestroy() {

        // This runs on every destroy, including scene unload. The null check avoids a failed
        // lookup once the boss object is gone.
        if (UnityEngine.GameObject.Find("LinuxTheFatCat") != null)
        {
            UnityEngine.GameObject.Find("LinuxTheFatCat").GetComponent<CatBoss>().catCount -= 1f;
         }
    }

    private void Start()
    {
        r = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if (!landed)
        {
            /// Rotate up until landing
            this.transform.Rotate(new Vector3(0f, 0f, 4f));

            Vector3 distToBalthazar = this.transform.position - UnityEngine.GameObject.Find("Balthazar").transform.position;

            /// Turns body collider on as it is falling and close to balthazar
            if (r.velocity.y < -1f && distToBalthazar.magnitude < 3f)
            {
                GetComponent<BoxCollider2D>().enabled = true;
                GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Enemies/cat");
                transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                landed = true;
            }
        }




    }
}
