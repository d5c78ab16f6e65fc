using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean stand-in and the game's statics as they were when the program started.
public abstract class GameTest
{
	static readonly List<(FieldInfo field, object value)> statics = typeof(manager_state).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, Copy(f.GetValue(null)))).ToList();

	static object Copy(object value) => value is Array a ? a.Clone() : value;

	protected GameTest()
	{
		Host.Reset();
		foreach (var (field, value) in statics) field.SetValue(null, Copy(value));
	}

	protected static GameObject Obj(string name = "object", GameObject parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	protected static T Add<T>(string name = null, GameObject parent = null) where T : Component => Obj(name ?? typeof(T).Name, parent).AddComponent<T>();

	// A press of a button: down in the next frame, then released.
	protected static void Tap(string button)
	{
		Host.Press(button);
		Host.Frame();
		Host.Release(button);
	}

	protected static void Wait(float seconds) => Host.Run(seconds);

	// The three layout prompts (keyboard, and two gamepads), each a Renderer.
	protected static GameObject[] Buttons() => new[] { 0, 1, 2 }.Select(i => Obj("button" + i)).Select(b => { b.AddComponent<Renderer>(); return b; }).ToArray();

	protected static bool Shown(GameObject go) => go.GetComponent<Renderer>().enabled;
}
