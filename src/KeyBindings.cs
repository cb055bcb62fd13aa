using UnityEngine;

public static class KeyBindings {

	/// <summary>
	/// The telescope is worked with F, the game's use key.
	/// </summary>
	public static KeyCode TelescopeKey() {
		return KeyCode.F;
	}
}
