/*
 * Opens the portal on the first physics step, triggering the Opening animation and making
 * Balthazar jump out. From then on each frame brightens FridgePortalLight. Once the animator
 * reaches the Open state, the whirl sprite is shown. After that it spins every frame, the light
 * pulses and ArrivalMeadowScript.portalOpen is set.
 */
using UnityEngine;

public class ExitPortal : MonoBehaviour {

    public bool open = false;
    public float openSpeed = 1;
    private bool whirlInitialized = false;

    // Use this for initialization
    void Start () {
        GetComponent<Animator>().SetFloat("Speed", openSpeed);

    }

    void FixedUpdate () {
		
        // open starts false, so this branch runs once per component, on the first physics step.
        if (open == false)
        {
            GetComponent<Animator>().SetTrigger("Opening");
            open = true;

            GameObject.Find("Balthazar").GetComponent<BalthazarController>().applyEffect(new JumpOutOfPortalEffect(3.0f));

        }

    }

    void Update()
    {
        if (open)
        {
            GameObject.Find("FridgePortalLight").GetComponent<Light>().intensity = GameObject.Find("FridgePortalLight").GetComponent<Light>().intensity + 0.01f;
        }

        if (open && whirlInitialized == false)
        {
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Open"))
            {
                GameObject.Find("FridgePortalWhirl").GetComponent<SpriteRenderer>().enabled = true;
                GameObject.Find("FridgePortalLight").GetComponent<Light>().intensity = 4;

                whirlInitialized = true;

            }
        }

        if (whirlInitialized == true)
        {
            GameObject.Find("SpecificScript").GetComponent<ArrivalMeadowScript>().portalOpen = true;

            GameObject.Find("FridgePortalWhirl").transform.Rotate(new Vector3(0, 0, 1.0f));
            // Pulses between 2 and 5, since the absolute sine ranges from 0 to 1.
            GameObject.Find("FridgePortalLight").GetComponent<Light>().intensity = 2 + 3 * Mathf.Abs(Mathf.Sin(Time.time * 2));
        }
    }
}
