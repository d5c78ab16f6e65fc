// Stand-in for the Unity engine: immediate-mode GUI, GUITexture, the UI components, the event system and scenes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState { public Color textColor = Color.black; }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { normal.textColor = other.normal.textColor; alignment = other.alignment; }
	}

	public class GUISkin { public GUIStyle label = new GUIStyle(); }

	// Nothing is drawn: labels are recorded for the host to read, and a control returns its value unless the host
	// has given that control (by its rect) a new value to return once.
	public static class GUI
	{
		public delegate void WindowFunction(int id);
		internal static readonly List<string> drawn = new List<string>();
		internal static readonly Dictionary<Rect, object> given = new Dictionary<Rect, object>();
		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin();

		static T Given<T>(Rect r, T value) { if (given.Remove(r, out var v)) return (T)v; return value; }
		public static void Label(Rect position, string text) => drawn.Add(text);
		public static void Label(Rect position, string text, GUIStyle style) => drawn.Add(text);
		/// <summary>
		/// The window function runs at once inside this call and the rect comes back unchanged.
		/// Unity draws windows after the rest of the GUI and moves them when dragged, and
		/// DragWindow here does nothing.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { func(id); return clientRect; }
		public static void DragWindow(Rect position) { }
		public static bool Toggle(Rect position, bool value, string text) { drawn.Add(text); return Given(position, value); }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => Mathf.Clamp(Given(position, value), leftValue, rightValue);
		public static int Toolbar(Rect position, int selected, string[] texts) => Mathf.Clamp(Given(position, selected), 0, texts.Length - 1);
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		float v;
		public float minValue, maxValue = 1f;
		public float value { get => v; set => v = Mathf.Clamp(value, minValue, maxValue); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
		public EventSystem() { current = this; }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int handle;
		public string name { get; internal set; }
	}

	// A load happens at the end of the frame: the old scene's objects are destroyed, the new scene becomes active,
	// and sceneLoaded lets the host build its objects.
	public static class SceneManager
	{
		static Scene active;
		static int handles;
		static readonly List<(string name, LoadSceneMode mode)> pending = new List<(string, LoadSceneMode)>();
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => active;
		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => pending.Add((sceneName, mode));

		internal static void EndFrame()
		{
			var loads = pending.ToArray();
			pending.Clear();
			foreach (var (name, mode) in loads)
			{
				var scene = new Scene { handle = ++handles, name = name };
				if (mode == LoadSceneMode.Single)
				{
					foreach (var g in Host.AllObjects()) if (g.transform.parent == null) g.DestroyTree();
					active = scene;
				}
				sceneLoaded?.Invoke(scene, mode);
			}
		}
		internal static void Reset()
		{
			pending.Clear();
			sceneLoaded = null;
			active = new Scene { handle = ++handles, name = "" };
		}
	}
}
