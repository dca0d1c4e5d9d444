/*
 * Holds an inspector-chosen target object and method name, and binds them to a parameterless
 * System.Action when Awake runs.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace Rambo.Gui.Data {

	[System.Serializable]
	public class ActionEntry
	{
		[SerializeField]
		private UnityEngine.Object _target;

		[SerializeField]
		private string _method;

		[SerializeField, HideInInspector]
		private string[] _candidates;

		[SerializeField, HideInInspector]
		private UnityEngine.Object _component;

		private System.Action _action;

		public Action Action { get { return _action; } }

		/// <summary>
		/// _component takes priority over _target. The named instance method may be public or
		/// non-public, but it must take no parameters and return void to bind.
		/// </summary>
		public void Awake()
		{
			UnityEngine.Object target = _component != null ? _component : _target;
			_action = (System.Action)Delegate.CreateDelegate(
				typeof(Action), 
				target, 
				target.GetType().GetMethod(
					_method, 
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
		}
	}
}
