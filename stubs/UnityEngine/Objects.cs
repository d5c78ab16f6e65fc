// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Missing(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Missing(a) ? Missing(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Missing(o);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && Missing(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		// An asset such as a texture: from now on it compares equal to null.
		public static void Destroy(Object obj) => obj.destroyed = true;

		public static Object Instantiate(Object original)
		{
			// The clone goes under the original's parent and keeps the original's name in this
			// stub, unlike Unity, which puts a clone made with no parent argument at the scene
			// root and adds "(Clone)" to its name.
			if (original is GameObject go) return go.Clone(go.transform.parent);
			return original is Component c ? c.gameObject.Clone(c.transform.parent).GetComponent(c.GetType()) : null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			AddComponent<Transform>();
		}
		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (var t in types) AddComponent(t);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only Awake, through Host.Activated, and the stopping of coroutines follow a change here,
		/// unlike Unity, which also sends OnEnable and OnDisable to the object's behaviours.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) { if (activeInHierarchy) Host.Activated(this); }
			else Host.StopCoroutinesOn(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			// Only m_Type0 of each RequireComponent is added in this stub, unlike Unity, which
			// also adds the second and third required types that the attribute names.
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && c is MonoBehaviour mb) Host.Awaken(mb);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type t) => components.FirstOrDefault(t.IsInstanceOfType);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => Tree(false).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
		public Component GetComponentInChildren(Type t) => Tree(false).SelectMany(g => g.components).FirstOrDefault(t.IsInstanceOfType);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components).Where(t.IsInstanceOfType).ToArray();
		// This object and its descendants, depth first; inactive ones only when asked.
		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var child in transform.children.ToArray())
				foreach (var g in child.gameObject.Tree(includeInactive)) yield return g;
		}


		public void SendMessage(string methodName) => Host.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => Host.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => Host.Send(this, methodName, null, false, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Host.Send(this, methodName, value, true, options);
		public void BroadcastMessage(string methodName) => Host.Broadcast(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object value) => Host.Broadcast(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => Host.Broadcast(this, methodName, null, false, options);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => Host.Broadcast(this, methodName, value, true, options);

		public static GameObject Find(string name) => Host.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

		internal void DestroyTree()
		{
			foreach (var child in transform.children.ToArray()) child.gameObject.DestroyTree();
			Host.StopCoroutinesOn(this);
			transform.SetParent(null);
			foreach (var c in components) c.destroyed = true;
			destroyed = true;
			Host.objects.Remove(this);
		}

		// A copy of this object with its components' fields and its children, awoken as a new object once all is copied.
		internal GameObject Clone(Transform parent)
		{
			var copy = new GameObject(name) { tag = tag, active = false };
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (var c in components.Skip(1))
			{
				var cc = copy.AddComponent(c.GetType());
				// Field values are copied as they are, so a field that points at the original or
				// at one of its children still points there in the copy, unlike Unity, which
				// redirects such references to the matching objects in the new hierarchy.
				foreach (var f in Host.Fields(c.GetType()).Where(f => f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(MonoBehaviour)))
					f.SetValue(cc, f.GetValue(c));
			}
			foreach (Transform child in transform) child.gameObject.Clone(copy.transform);
			copy.SetActive(active);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type t) => gameObject.GetComponent(t);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public Component GetComponentInChildren(Type t) => gameObject.GetComponentInChildren(t);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => gameObject.GetComponentsInChildren(t, includeInactive);
		public bool CompareTag(string t) => gameObject.tag == t;
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName) => gameObject.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object value) => gameObject.BroadcastMessage(methodName, value);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => gameObject.BroadcastMessage(methodName, options);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => gameObject.BroadcastMessage(methodName, value, options);
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Transform : Component, System.Collections.IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentT; set => SetParent(value); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			// Only world position and rotation are kept when worldPositionStays is true, and
			// localScale is left as it was, unlike Unity, which also changes the local scale so
			// that the world scale stays as near as it can.
			if (worldPositionStays) { position = pos; rotation = rot; }
		}
		public Transform root => parentT == null ? this : parentT.root;
		public Transform GetChild(int i) => children[i];
		public System.Collections.IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
			set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : parentT.rotation.inverse * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = rotation.inverse * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d);
		}
	}
}
