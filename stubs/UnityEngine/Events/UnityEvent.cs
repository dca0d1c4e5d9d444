// Stand-in of the Unity engine: UnityEvent and UnityAction (real: Invoke calls the prefab's persistent calls, then the listeners added, in order).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public enum PersistentListenerMode { EventDefined, Void, Object, Int, Float, String, Bool }

	/// <summary>The argument a persistent call of that mode passes instead of the event's.</summary>
	[Serializable]
	public class ArgumentCache
	{
		[SerializeField] internal int m_IntArgument;
		[SerializeField] internal float m_FloatArgument;
		[SerializeField] internal string m_StringArgument;
		[SerializeField] internal bool m_BoolArgument;
	}

	/// <summary>A call a prefab stores with an event (a button's onClick set in the editor): a method of the target, by name.</summary>
	[Serializable]
	public class PersistentCall
	{
		[SerializeField] private Object m_Target;
		[SerializeField] private string m_MethodName;
		[SerializeField] private PersistentListenerMode m_Mode;
		[SerializeField] private ArgumentCache m_Arguments = new ArgumentCache();

		internal void Invoke(object[] args)
		{
			if (!m_Target)
				return;
			if (m_Mode == PersistentListenerMode.Int)
				args = new object[] { m_Arguments.m_IntArgument };
			else if (m_Mode == PersistentListenerMode.Float)
				args = new object[] { m_Arguments.m_FloatArgument };
			else if (m_Mode == PersistentListenerMode.String)
				args = new object[] { m_Arguments.m_StringArgument };
			else if (m_Mode == PersistentListenerMode.Bool)
				args = new object[] { m_Arguments.m_BoolArgument };
			// The method of that name taking the event's arguments, else one taking none.
			var methods = m_Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			var method = Array.Find(methods, m => m.Name == m_MethodName && m.GetParameters().Length == args.Length)
				?? Array.Find(methods, m => m.Name == m_MethodName && m.GetParameters().Length == 0);
			if (method == null)
				throw new MissingMethodException(m_Target.GetType().Name, m_MethodName);
			try
			{
				method.Invoke(m_Target, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	/// <summary>
	/// The calls the prefab stores with the event (its content gives them), then the listeners added at run time.
	/// Those are not stored with the object, so Instantiate gives the copy an event without them, as the engine does.
	/// </summary>
	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField] private PersistentCall[] m_PersistentCalls = new PersistentCall[0];
		[NonSerialized] private List<Delegate> _listeners;

		private List<Delegate> Listeners
		{
			get { return _listeners ?? (_listeners = new List<Delegate>()); }
		}

		internal void Add(Delegate d)
		{
			if (d != null)
				Listeners.Add(d);
		}

		internal void Remove(Delegate d)
		{
			var i = Listeners.LastIndexOf(d);
			if (i >= 0)
				Listeners.RemoveAt(i);
		}

		/// <summary>Calls the persistent calls with the event's arguments; gives the listeners to call after them.</summary>
		internal Delegate[] Snapshot(params object[] args)
		{
			var listeners = Listeners.ToArray();
			foreach (var call in m_PersistentCalls)
				call.Invoke(args);
			return listeners;
		}

		public void RemoveAllListeners()
		{
			Listeners.Clear();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }

		public void Invoke()
		{
			foreach (UnityAction d in Snapshot())
				d();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> d in Snapshot(arg0))
				d(arg0);
		}
	}
}
