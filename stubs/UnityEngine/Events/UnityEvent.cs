// Stand-in of the Unity engine: UnityEvent and UnityAction (real: Invoke calls the listeners added, in order).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// The listeners added at run time. They are not stored with the object, so Instantiate gives the copy an
	/// event without them, as the engine does (the scenes hold no persistent listeners).
	/// </summary>
	[Serializable]
	public abstract class UnityEventBase
	{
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

		internal Delegate[] Snapshot()
		{
			return Listeners.ToArray();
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
			foreach (UnityAction<T0> d in Snapshot())
				d(arg0);
		}
	}
}
