// Stand-in for the Unity engine: time, input, PlayerPrefs, screen, cursor, settings and the other static services.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// An axis or button the host never set reads as 0 or false here, while Unity throws an
	/// ArgumentException for a name not set up in its Input Manager.
	/// </summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None = 0, F5 = 286, F6 = 287, F8 = 289 }

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly Dictionary<object, bool> buttons = new Dictionary<object, bool>(), keys = new Dictionary<object, bool>(), mouse = new Dictionary<object, bool>();
		static readonly HashSet<object> down = new HashSet<object>();
		public static Vector3 mousePosition { get; internal set; }

		internal static void Set(Dictionary<object, bool> held, object name, bool pressed)
		{
			held.TryGetValue(name, out bool was);
			if (pressed && !was) down.Add(name);
			held[name] = pressed;
		}
		internal static void EndFrame() => down.Clear();
		internal static void Clear()
		{
			axes.Clear(); buttons.Clear(); keys.Clear(); mouse.Clear(); EndFrame();
			mousePosition = Vector3.zero;
		}
		static bool Held(Dictionary<object, bool> held, object name) => held.TryGetValue(name, out bool h) && h;

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static bool GetButton(string buttonName) => Held(buttons, buttonName);
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetMouseButtonDown(int button) => down.Contains(button);
	}

	// Kept in memory for the host's run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteAll() => prefs.Clear();
	}

	public struct Resolution
	{
		public int width, height;
	}

	public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

	public static class Screen
	{
		// The display modes this stand-in offers, smallest first as Unity lists them.
		public static Resolution[] resolutions => new[] { Mode(800, 600), Mode(1280, 720), Mode(1920, 1080) };
		static Resolution Mode(int w, int h) => new Resolution { width = w, height = h };
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static Resolution currentResolution => Mode(width, height);
		public static FullScreenMode fullScreenMode { get; set; }
		public static bool fullScreen
		{
			get => fullScreenMode != FullScreenMode.Windowed;
			set => fullScreenMode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
		}
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		internal static void Reset() => SetResolution(1280, 720, false);
		static Screen() => Reset();
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
	}

	public enum ShadowQuality { Disable, HardOnly, All }

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
		public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static float fogDensity { get; set; }
	}

	public static class Application
	{
		// Ends the host's loop.
		public static void Quit() => Host.quit = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception e) => Console.Error.WriteLine(e);
	}

	public struct LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
		/// <summary>
		/// Only Unity's built-in layer names are known here, so a layer that a project defines
		/// gives -1, as an undefined name does in Unity.
		/// </summary>
		public static int NameToLayer(string layerName) => Array.IndexOf(builtIn, layerName);
	}

	// There is no asset database: what is asked for comes back as a blank placeholder of the asked type.
	public static class Resources
	{
		/// <summary>
		/// Never returns null, unlike Unity's Resources.Load, which returns null when no asset
		/// exists at the path.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var o = (Object)Activator.CreateInstance(systemTypeInstance);
			o.name = path;
			return o;
		}
	}

	// No renderer: the capture is a blank image of the screen's size times the scale.
	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int scale = Math.Max(1, superSize);
			File.WriteAllBytes(filename, new Texture2D(Screen.width * scale, Screen.height * scale).EncodeToPNG());
		}
	}
}
