// Stand-in for the Unity engine: the player loop, messages and the host's controls (input, reset).
// A scene is built by the host (the start program or a test) creating objects in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		// Objects the host builds between frames are awoken together at the next frame, as a loaded scene's are,
		// so that the host can wire their fields first.
		static readonly List<MonoBehaviour> toAwaken = new List<MonoBehaviour>();
		static bool inFrame;
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// Set by Application.Quit.
		public static bool quit;

		// Back to an empty engine: no objects, empty PlayerPrefs, time 0, no input.
		public static void Reset()
		{
			foreach (var g in objects.ToArray()) g.DestroyTree();
			coroutines.Clear();
			toAwaken.Clear();
			quit = false;
			Time.time = Time.deltaTime = 0f;
			Time.frameCount = 0;
			Input.Clear();
			PlayerPrefs.DeleteAll();
			SceneManager.Reset();
			Screen.Reset();
			GUI.drawn.Clear();
			GUI.given.Clear();
			QualitySettings.vSyncCount = 0;
			QualitySettings.shadows = ShadowQuality.All;
			AudioListener.volume = 1f;
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			EventSystems.EventSystem.current = null;
			Camera.Reset();
			Terrain.activeTerrain = null;
			RenderSettings.fog = false;
			RenderSettings.fogColor = default;
			RenderSettings.fogDensity = 0f;
		}

		// Advances one frame of dt seconds: Start, FixedUpdate, Update, coroutines, LateUpdate, camera callbacks (of started behaviours), OnGUI.
		public static void Frame(float dt = 1f / 60f)
		{
			Time.frameCount++;
			Time.deltaTime = dt;
			Time.time += dt;
			inFrame = true;
			foreach (var b in toAwaken.ToList()) if (b.gameObject.activeInHierarchy) Awaken(b);
			toAwaken.Clear();
			foreach (var b in Live().Where(b => !b.started).ToList())
				if (b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
			Run("FixedUpdate");
			Run("Update");
			foreach (var co in coroutines.ToList())
			{
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else co.Resume();
			}
			coroutines.RemoveAll(co => co.done);
			Run("LateUpdate");
			foreach (var cam in Camera.allCameras)
				foreach (var b in cam.GetComponents<MonoBehaviour>().Where(b => b.started && b.isActiveAndEnabled)) Call(b, "OnPreCull");
			GUI.drawn.Clear();
			Run("OnGUI");
			Input.EndFrame();
			inFrame = false;
			SceneManager.EndFrame();
		}

		// Advances frames of dt seconds until the given game time has passed.
		public static void Run(float seconds, float dt = 1f / 60f)
		{
			float end = Time.time + seconds - dt / 2f;
			while (Time.time < end && !quit) Frame(dt);
		}

		// Input as the player gives it: a press is "down" in the next frame only, and held until released.
		public static void Press(string button) => Input.Set(Input.buttons, button, true);
		public static void Release(string button) => Input.Set(Input.buttons, button, false);
		public static void Press(KeyCode key) => Input.Set(Input.keys, key, true);
		public static void Release(KeyCode key) => Input.Set(Input.keys, key, false);
		public static void PressMouse(int button) => Input.Set(Input.mouse, button, true);
		public static void ReleaseMouse(int button) => Input.Set(Input.mouse, button, false);
		public static void SetAxis(string axis, float value) => Input.axes[axis] = value;
		public static void SetMousePosition(Vector3 position) => Input.mousePosition = position;
		// The value a GUI control drawn at rect returns once, as the player's click on it would give.
		public static void GiveGUI(Rect rect, object value) => GUI.given[rect] = value;
		// The GUI labels drawn in the last frame.
		public static IReadOnlyList<string> drawnLabels => GUI.drawn;

		internal static IEnumerable<GameObject> AllObjects() => objects.ToList().Where(g => !g.destroyed);
		static IEnumerable<MonoBehaviour> Live() => AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());
		static void Run(string method)
		{
			foreach (var b in Live().ToList())
				if (b.started && b.isActiveAndEnabled) Call(b, method);
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static MethodInfo[] Methods(Type t, string name)
		{
			if (!methods.TryGetValue((t, name), out var found))
			{
				var list = new List<MethodInfo>();
				for (Type c = t; c != null && c != typeof(MonoBehaviour); c = c.BaseType)
					list.AddRange(c.GetMethods(Any | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod
						&& !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
				methods[(t, name)] = found = list.ToArray();
			}
			return found;
		}
		internal static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (Type c = t; c != null && c != typeof(Object); c = c.BaseType)
				foreach (var f in c.GetFields(Any | BindingFlags.DeclaredOnly)) yield return f;
		}

		// Calls a message method on a behaviour as Unity does; one returning IEnumerator runs as a coroutine.
		static bool Call(MonoBehaviour b, string name, object value = null, bool hasValue = false)
		{
			var all = Methods(b.GetType(), name);
			// Unity calls a method that takes a value only when the message gives one.
			var m = all.FirstOrDefault(x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? (hasValue ? all.FirstOrDefault() : null);
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
			try
			{
				if (m.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}
		static object Convert(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (!type.IsInstanceOfType(value) && value is IConvertible && type.IsPrimitive) return System.Convert.ChangeType(value, type);
			return value;
		}

		internal static bool Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
					received |= Call(b, name, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError($"SendMessage {name} has no receiver!");
			return received;
		}
		internal static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (var g in go.Tree(false).ToList()) received |= Send(g, name, value, hasValue, SendMessageOptions.DontRequireReceiver);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError($"BroadcastMessage {name} has no receiver!");
		}

		internal static void Awaken(MonoBehaviour b)
		{
			if (b.awoken) return;
			if (!inFrame) { toAwaken.Add(b); return; }
			b.awoken = true;
			Call(b, "Awake");
		}
		internal static void Activated(GameObject go)
		{
			foreach (var g in go.Tree(false).ToList())
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Awaken(b);
		}
		internal static void StopCoroutinesOn(GameObject go)
		{
			foreach (var co in coroutines)
				for (Transform t = co.owner.transform; t != null; t = t.parent)
					if (t.gameObject == go) co.done = true;
		}
		internal static void StopCoroutinesOn(MonoBehaviour b)
		{
			foreach (var co in coroutines.Where(co => co.owner == b)) co.done = true;
		}
	}
}
