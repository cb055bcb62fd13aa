using UnityEngine;
using UnityEngine.SceneManagement;

    /// <summary>
    /// Auxiliar class to handle hitboxes. Only used at boss fight
    /// </summary>
    public class HitboxBehaviour : MonoBehaviour
{



        /// <summary>
        /// Initialization
        /// </summary>
	private void Start()
    {

    }

    /// <summary>
    /// Main loop
    /// </summary>
    private void Update()
    {


    }

}
