// Stand-in of the Unity engine: Component, Behaviour and MonoBehaviour (scripts; their messages are sent by the frame loop in Runtime).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;
		/// <summary>Awake has run (or, for engine components, the component came alive).</summary>
		internal bool _awakeCalled;

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return ReferenceEquals(_gameObject, null) ? null : _gameObject._transform; }
		}

		public override string name
		{
			get { return ReferenceEquals(_gameObject, null) ? base.name : _gameObject.name; }
			set
			{
				if (ReferenceEquals(_gameObject, null))
					base.name = value;
				else
					_gameObject.name = value;
			}
		}

		public string tag
		{
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
		public bool TryGetComponent<T>(out T component) { return _gameObject.TryGetComponent(out component); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public void GetComponents<T>(List<T> results) { _gameObject.GetComponents(results); }
		public Component[] GetComponents(Type type) { return _gameObject.GetComponents(type); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type t) { return _gameObject.GetComponentInChildren(t); }
		public Component GetComponentInChildren(Type t, bool includeInactive) { return _gameObject.GetComponentInChildren(t, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(List<T> results) { _gameObject.GetComponentsInChildren(results); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { _gameObject.GetComponentsInChildren(includeInactive, results); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return _gameObject.GetComponentsInChildren(t, includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type t) { return _gameObject.GetComponentInParent(t); }

		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }

		/// <summary>The engine's own reaction to coming alive (scripts get Awake by reflection instead).</summary>
		internal virtual void EngineAwake()
		{
		}

		internal override void DestroyNow()
		{
			Runtime.DestroyComponent(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		/// <summary>OnEnable has run and OnDisable has not run since.</summary>
		internal bool _enabledState;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (!_destroyed && !ReferenceEquals(_gameObject, null))
					Runtime.UpdateBehaviour(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return _enabledState; }
		}

		internal virtual void EngineOnEnable()
		{
		}

		internal virtual void EngineOnDisable()
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _startCalled;
		internal bool _startQueued;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var routine = Runtime.CallMethod(this, methodName, value) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Coroutines.Start(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Coroutines.Stop(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Coroutines.Stop(this, routine);
		}

		public void StopCoroutine(string methodName)
		{
			Coroutines.Stop(this, methodName);
		}

		public void StopAllCoroutines()
		{
			Coroutines.StopAll(this);
		}

		/// <summary>Calls the method (found by name) after time seconds.</summary>
		public void Invoke(string methodName, float time)
		{
			Invokes.Add(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			// In this stub a repeat rate of zero or less gives a single call, because Invokes.Run
			// drops an entry whose Rate is not positive; Unity instead throws when the rate is at
			// or below 0.00001.
			Invokes.Add(this, methodName, time, repeatRate);
		}
	}
}
