// Stand-in of the Unity engine: coroutines and yield instructions (null, WaitForSeconds, WaitForEndOfFrame, WaitUntil/WaitWhile, nested routines, Coroutine handles, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>Handle of a running coroutine; yielding it waits until the coroutine ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal string _methodName;
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal bool _done;
		internal bool _stepping;
		// what the coroutine waits for
		internal int _frame;
		internal float _until = -1f;
		internal bool _endOfFrame;
		internal Coroutine _waitFor;
		internal AsyncOperation _operation;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>A yield instruction written as a condition: the coroutine waits while keepWaiting is true.</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private readonly Func<bool> _predicate;

		public WaitUntil(Func<bool> predicate)
		{
			_predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return !_predicate(); }
		}
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		private readonly Func<bool> _predicate;

		public WaitWhile(Func<bool> predicate)
		{
			_predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return _predicate(); }
		}
	}

	/// <summary>An engine operation that ends later; yielding it waits until isDone.</summary>
	public class AsyncOperation : YieldInstruction
	{
		private Func<bool> _isDone;
		private Func<float> _progress;

		protected AsyncOperation()
			: this(() => true, null)
		{
		}

		internal AsyncOperation(Func<bool> isDone, Func<float> progress)
		{
			_isDone = isDone;
			_progress = progress;
		}

		public bool isDone
		{
			get { return _isDone(); }
		}

		public float progress
		{
			get { return _progress != null ? _progress() : (isDone ? 1f : 0f); }
		}
	}

	internal static class Coroutines
	{
		private static readonly List<Coroutine> _running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (owner == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner == null ? "null" : owner.name) + "' is inactive!");
				return null;
			}
			var c = new Coroutine { _owner = owner, _routine = routine, _methodName = methodName };
			c._stack.Push(routine);
			_running.Add(c);
			Step(c);
			return c;
		}

		/// <summary>Runs the coroutine up to its next wait.</summary>
		private static void Step(Coroutine c)
		{
			if (c._stepping)
				return;
			c._stepping = true;
			try
			{
				while (!c._done)
				{
					var top = c._stack.Peek();
					bool moved;
					try
					{
						moved = top.MoveNext();
					}
					catch (Exception e)
					{
						Debug.LogException(e, c._owner);
						Finish(c);
						return;
					}
					if (c._done)
						return;
					if (!moved)
					{
						c._stack.Pop();
						if (c._stack.Count == 0)
						{
							Finish(c);
							return;
						}
						continue;
					}
					if (Wait(c, top.Current))
						return;
				}
			}
			finally
			{
				c._stepping = false;
			}
		}

		/// <summary>Records what the yielded value waits for; false when the routine goes on at once (a nested routine).</summary>
		private static bool Wait(Coroutine c, object yielded)
		{
			c._frame = Time.frameCount;
			c._until = -1f;
			c._endOfFrame = false;
			c._waitFor = null;
			c._operation = null;
			var nested = yielded as IEnumerator;
			if (nested != null)
			{
				c._stack.Push(nested);
				return false;
			}
			if (yielded is WaitForSeconds)
				c._until = Time.time + ((WaitForSeconds)yielded)._seconds;
			else if (yielded is WaitForEndOfFrame)
				c._endOfFrame = true;
			else if (yielded is Coroutine)
				c._waitFor = (Coroutine)yielded;
			else if (yielded is AsyncOperation)
				c._operation = (AsyncOperation)yielded;
			return true;
		}

		private static bool Ready(Coroutine c)
		{
			if (Time.frameCount <= c._frame)
				return false;
			if (c._until >= 0f && Time.time < c._until)
				return false;
			if (c._waitFor != null && !c._waitFor._done)
				return false;
			if (c._operation != null && !c._operation.isDone)
				return false;
			return true;
		}

		/// <summary>Resumes the coroutines whose wait is over (after Update, as the engine does).</summary>
		internal static void RunFrame()
		{
			foreach (var c in _running.ToArray())
			{
				if (c._done || c._endOfFrame)
					continue;
				if (c._owner == null)
				{
					Finish(c);
					continue;
				}
				if (Ready(c))
					Step(c);
			}
		}

		internal static void RunEndOfFrame()
		{
			foreach (var c in _running.ToArray())
			{
				if (c._done || !c._endOfFrame)
					continue;
				if (c._owner == null)
				{
					Finish(c);
					continue;
				}
				c._endOfFrame = false;
				Step(c);
			}
		}

		private static void Finish(Coroutine c)
		{
			c._done = true;
			_running.Remove(c);
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				return;
			foreach (var c in _running.ToArray())
				if (ReferenceEquals(c._owner, owner) && ReferenceEquals(c._routine, routine))
					Finish(c);
		}

		internal static void Stop(MonoBehaviour owner, Coroutine routine)
		{
			if (routine != null && ReferenceEquals(routine._owner, owner))
				Finish(routine);
		}

		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (var c in _running.ToArray())
				if (ReferenceEquals(c._owner, owner) && c._methodName == methodName)
					Finish(c);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (var c in _running.ToArray())
				if (ReferenceEquals(c._owner, owner))
					Finish(c);
		}

		internal static void Clear()
		{
			foreach (var c in _running.ToArray())
				c._done = true;
			_running.Clear();
		}
	}

	/// <summary>MonoBehaviour.Invoke and InvokeRepeating: methods called by name after a delay.</summary>
	internal static class Invokes
	{
		private sealed class Entry
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Time;
			public float Rate;
		}

		private static readonly List<Entry> _entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string method, float delay, float rate)
		{
			_entries.Add(new Entry { Owner = owner, Method = method, Time = UnityEngine.Time.time + Math.Max(0f, delay), Rate = rate });
		}

		internal static void Cancel(MonoBehaviour owner, string method)
		{
			_entries.RemoveAll(e => ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return _entries.Exists(e => ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method));
		}

		internal static void Run()
		{
			foreach (var e in _entries.ToArray())
			{
				if (e.Owner == null)
				{
					_entries.Remove(e);
					continue;
				}
				if (UnityEngine.Time.time < e.Time || !_entries.Contains(e))
					continue;
				if (e.Rate > 0f)
					e.Time += e.Rate;
				else
					_entries.Remove(e);
				Runtime.CallMethod(e.Owner, e.Method, null);
			}
		}

		internal static void Clear()
		{
			_entries.Clear();
		}
	}
}
