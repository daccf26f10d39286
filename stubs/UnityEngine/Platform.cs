// The engine's stand-in: the device as a desktop player without a screen to draw on: Screen,
// SystemInfo, Input, Handheld, Caching and SleepTimeout as plain values.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public static class Screen
	{
		const int DisplayWidth = 1280, DisplayHeight = 720;

		public static int width { get; private set; } = DisplayWidth;

		public static int height { get; private set; } = DisplayHeight;

		// The display's own mode, whatever the window is set to.
		public static Resolution currentResolution
		{
			get { return new Resolution { width = DisplayWidth, height = DisplayHeight }; }
		}

		// There is no window to make full screen; the size is what the game sees.
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		public static bool lockCursor { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum DeviceType
	{
		Desktop
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }

		public static string deviceName { get { return Environment.MachineName; } }

		public static string deviceModel { get { return RuntimeInformation.OSArchitecture + " desktop"; } }

		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

		// Stable for this machine and user: a hash of their names.
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}

		// In megabytes, as the engine gives it.
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }

		// Nothing is drawn: the null graphics device.
		public static string graphicsDeviceName { get { return "Null Device"; } }

		public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }

		public static int graphicsMemorySize { get { return 0; } }

		public static int maxTextureSize { get { return 8192; } }
	}

	// No keys, buttons or axes: nobody is at the device. The one touch is the finger of a tap the
	// player's input gives at a screen point (SetTouch), down while that tap is handled.
	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		static Touch? s_Touch;

		/// <summary>The finger down at the screen point, or lifted (null).</summary>
		public static void SetTouch(Vector2? position)
		{
			s_Touch = position.HasValue ? new Touch { position = position.Value } : null;
		}

		public static int touchCount { get { return s_Touch.HasValue ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index != 0 || !s_Touch.HasValue) throw new ArgumentException("Index out of bounds.");
			return s_Touch.Value;
		}

		public static Vector3 mousePosition { get { return Vector3.zero; } }

		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
	}

	public static class Handheld
	{
		// A desktop player has nothing to vibrate, so the engine does nothing here.
		public static void Vibrate() { }
	}

	// Downloaded asset bundles are never cached here.
	public static class Caching
	{
		public static bool ready { get { return true; } }

		public static bool IsVersionCached(string url, int version) { return false; }
	}
}
