using UnityEngine;

namespace CalleTix
{
	/// <summary>
	/// Base of the effects: a plain engine object, so effects can call Destroy.
	/// </summary>
	public class Attributable : Object {
	}
}
