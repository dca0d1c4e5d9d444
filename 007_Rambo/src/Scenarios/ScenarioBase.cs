/*
 * Base for scenarios that are also views: a subclass yields its steps from Scenario(). Closing
 * asks IScenarioService to stop the scenario of this runtime type, and disposing destroys the
 * Unity game object before the base cleanup runs. View types passed to KeepAlive are recorded in a
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Scenarios.ScenarioSteps;
using Elravan.Common;
using UnityEngine;

namespace Rambo.Scenarios
{
	public abstract class ScenarioBase<TViewModel> : View<TViewModel>, IScenario
		where TViewModel : class, IViewModel
	{
		private readonly List<Type> _keepedViews = new List<Type>();

		public bool IsBusy { get; set; }
		public string ScenarioName
		{
			get
			{
				// The full runtime type name, namespace included.
				return GetType().ToString();
			}
		}

		public abstract IEnumerable<IScenarioStep> Scenario();

		protected override void OnDispose()
		{
			UnityEngine.Object.Destroy(gameObject);
			base.OnDispose();
		}

		public virtual void KeepAlive<T>() where T : class, IView
		{
			_keepedViews.Add(typeof (T));
		}

		/// <summary>
		/// Returns true only for view types registered through KeepAlive; duplicates in the list
		/// make no difference.
		/// </summary>
		public bool CanDestroyView(Type type)
		{
			return _keepedViews.Contains(type);
		}

		protected override void OnClose()
		{
			this.Use<IScenarioService>().StopScenario(GetType());
			base.OnClose();
		}
	}
}
