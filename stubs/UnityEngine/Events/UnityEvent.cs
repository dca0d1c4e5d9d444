// Stand-in of the Unity engine: UnityEvent and UnityAction (real: Invoke calls the listeners added, in order).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
	public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

	/// <summary>
	/// The listeners added at run time. They are not stored with the object, so Instantiate gives the copy an
	/// event without them, as the engine does (the scenes hold no persistent listeners).
	/// </summary>
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] private List<Delegate> _listeners = new List<Delegate>();

		protected void AddDelegate(Delegate d)
		{
			if (d != null)
				Listeners.Add(d);
		}

		protected void RemoveDelegate(Delegate d)
		{
			var list = Listeners;
			for (var i = list.Count - 1; i >= 0; i--)
				if (list[i].Equals(d))
				{
					list.RemoveAt(i);
					return;
				}
		}

		protected Delegate[] Snapshot()
		{
			return Listeners.ToArray();
		}

		private List<Delegate> Listeners
		{
			get { return _listeners ?? (_listeners = new List<Delegate>()); }
		}

		public void RemoveAllListeners()
		{
			Listeners.Clear();
		}

		public int GetPersistentEventCount()
		{
			return 0;
		}

		public string GetPersistentMethodName(int index)
		{
			return "";
		}

		public Object GetPersistentTarget(int index)
		{
			return null;
		}

		public void SetPersistentListenerState(int index, UnityEventCallState state)
		{
		}
	}

	public enum UnityEventCallState
	{
		Off = 0,
		EditorAndRuntime = 1,
		RuntimeOnly = 2
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddDelegate(call); }
		public void RemoveListener(UnityAction call) { RemoveDelegate(call); }

		public void Invoke()
		{
			foreach (UnityAction d in Snapshot())
				d();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddDelegate(call); }
		public void RemoveListener(UnityAction<T0> call) { RemoveDelegate(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> d in Snapshot())
				d(arg0);
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { AddDelegate(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { RemoveDelegate(call); }

		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (UnityAction<T0, T1> d in Snapshot())
				d(arg0, arg1);
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1, T2> call) { AddDelegate(call); }
		public void RemoveListener(UnityAction<T0, T1, T2> call) { RemoveDelegate(call); }

		public void Invoke(T0 arg0, T1 arg1, T2 arg2)
		{
			foreach (UnityAction<T0, T1, T2> d in Snapshot())
				d(arg0, arg1, arg2);
		}
	}
}
