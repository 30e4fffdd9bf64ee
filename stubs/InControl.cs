// Stand-in for the InControl pad input library: one device whose Action4 the host can press.
namespace InControl
{
	public class InputControl
	{
		int pressedFrame = -10;

		// True during the frame after Press() only.
		public bool WasPressed
		{
			get { return UnityEngine.Time.frameCount == pressedFrame + 1; }
		}

		// Stand-in only: the host presses the control.
		public void Press()
		{
			pressedFrame = UnityEngine.Time.frameCount;
		}
	}

	public class InputDevice
	{
		public InputControl Action4 = new InputControl();
	}

	public static class InputManager
	{
		static InputDevice device = new InputDevice();

		public static InputDevice ActiveDevice
		{
			get { return device; }
		}
	}
}
