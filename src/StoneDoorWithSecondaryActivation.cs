/*
 * Opens the door through the base class, then activates up to three assigned objects, skipping any
 * left unset.
 */
using UnityEngine;

public class StoneDoorWithSecondaryActivation : StoneDoor
{
	public GameObject firstObject;
	public GameObject secondObject;
	public GameObject thirdObject;

	public override void activate () {
		base.activate ();
		if (firstObject != null)
		{
			firstObject.SetActive(true);
		}
		if (secondObject != null)
		{
			secondObject.SetActive(true);

		}
		if (thirdObject != null)
		{
			thirdObject.SetActive(true);
		}
	}

}
