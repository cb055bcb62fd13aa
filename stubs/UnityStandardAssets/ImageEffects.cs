// Plain stand-in for the Standard Assets camera image effects, written for this project: they hold their fields and draw nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Fisheye : MonoBehaviour
	{
		public float strengthX = 0.05f;
		public float strengthY = 0.05f;
	}

	public class MotionBlur : MonoBehaviour
	{
		public float blurAmount = 0.8f;
	}
}
