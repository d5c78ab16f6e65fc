// Stand-in for the Unity engine: behaviours, coroutines and the inspector attributes.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// There is no check for an inactive object, unlike Unity, which logs an error and does not
		/// start a coroutine on an inactive GameObject.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			Host.coroutines.Add(co);
			co.Advance();
			return co;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: it resumes once per frame after Update, or when what it yielded is over.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		float resumeAt;
		Coroutine waitingFor;
		int lastFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal void Advance()
		{
			lastFrame = Time.frameCount;
			while (!done)
			{
				if (!routine.MoveNext()) { done = true; return; }
				object y = routine.Current;
				if (y is IEnumerator nested) y = owner.StartCoroutine(nested);
				waitingFor = y as Coroutine;
				resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
				return;
			}
		}

		internal void Resume()
		{
			if (done || lastFrame == Time.frameCount) return;
			if (waitingFor != null && !waitingFor.done) return;
			if (Time.time < resumeAt) return;
			Advance();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
