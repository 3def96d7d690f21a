// Replaces the maker's SDK input layer: the device's input, or a simulated pointer for the guided demo.
using UnityEngine;

namespace PRIDALIN
{
	public class InputX
	{
		// enabled lets the device's input through; the simulated pointer works without it.
		public static bool enabled = true, simulationEnabled;
		public static Texture2D mousePointerTexture;
		static InputX instance;
		static bool held;
		static Vector3 position;
		static int pressFrame = -1, releaseFrame = -1;

		public static InputX Instance => instance ??= new InputX();

		public void Init() { held = false; pressFrame = releaseFrame = -1; }

		// A simulated press or release is reported in the next frame, as the device's are.
		public static void SimulateGetMouseButton(int button, Vector3 at)
		{
			if (!held) pressFrame = Time.frameCount;
			held = true;
			position = at;
		}

		public static void SimulateGetMouseButtonUp(int button, Vector3 at)
		{
			held = false;
			releaseFrame = Time.frameCount;
			position = at;
		}

		public static void SetMousePointerTexture2D(Texture2D texture) => mousePointerTexture = texture;

		public static Vector3 mousePosition => simulationEnabled ? position : Input.mousePosition;
		public static bool GetMouseButton(int button) => simulationEnabled ? held : enabled && Input.GetMouseButton(button);
		public static bool GetMouseButtonDown(int button) => simulationEnabled ? pressFrame == Time.frameCount - 1 : enabled && Input.GetMouseButtonDown(button);
		public static bool GetMouseButtonUp(int button) => releaseFrame == Time.frameCount - 1 || enabled && Input.GetMouseButtonUp(button);
		public static bool GetKeyDown(KeyCode key) => enabled && Input.GetKeyDown(key);
	}

	public static class InputXExtended
	{
		public static Vector3 FromScreenNormalized(Vector2 point) => new Vector3(point.x * Screen.width, point.y * Screen.height, 0);
	}
}

namespace AIS
{
	// The same input layer under the name that some scripts use.
	public class InputX : PRIDALIN.InputX { }
}
