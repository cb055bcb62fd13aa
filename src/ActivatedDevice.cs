/*
 * Base for devices a pressure plate triggers; activate does nothing unless a subclass overrides
 * it.
 */
using UnityEngine;

public class ActivatedDevice : MonoBehaviour
{
    public virtual void activate()
    {

    }
}
