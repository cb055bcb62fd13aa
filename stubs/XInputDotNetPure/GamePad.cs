// Plain stand-in for the XInputDotNetPure gamepad device, written for this project: vibration does nothing.
namespace XInputDotNetPure
{
	public enum PlayerIndex { One, Two, Three, Four }

	public static class GamePad
	{
		public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor) { }
	}
}
