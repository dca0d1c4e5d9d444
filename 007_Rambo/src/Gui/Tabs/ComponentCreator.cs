/*
 * Maps view-model types to view types and builds a view for a given view model through the GUI
 * manager. Registration either names both types or derives the view-model type from the view's
 * generic arguments, searching up the base-class chain. Each view-model type may be registered
 * once; a second registration throws. Create looks up the view by the view model's exact runtime
 * type, so an unregistered subclass of a registered view model throws.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Gui.Tabs
{
	public class ComponentCreator
	{
		readonly Type _viewModelType = typeof(IViewModel);
		readonly Dictionary<Type, Type> _viewModelToViewMap = new Dictionary<Type, Type>();

		private void RegisterView(Type viewType, Type viewModelType)
		{
			if (viewModelType == null)
			{
				throw new ArgumentException(string.Format("Can't get viewModel for type {0}", viewType));
			}
			if (_viewModelToViewMap.ContainsKey(viewModelType))
			{
				throw new ArgumentException(string.Format("View {0} for ViewModel {1} was registered!", viewType, viewModelType));
			}
			_viewModelToViewMap[viewModelType] = viewType;
		}

		public void RegisterView<TView, TViewModel>() where TView : IView where TViewModel : IViewModel
		{
			RegisterView(typeof(TView), typeof(TViewModel));
		}

		public void RegisterView<TView>() where TView : IView
		{
			var viewType = typeof(TView);
			RegisterView(viewType, GetViewModelType(viewType));
		}


		Type GetViewModelType(Type type)
		{
			if (type == null)
			{
				return null;
			}
			// The first generic argument that implements IViewModel wins. IconTab has no generic
			// arguments, so the recursion moves to its base Tab<IconTabViewModel> and returns
			// IconTabViewModel. Running past the root base type yields null, which RegisterView
			// rejects.
			var args = type.GetGenericArguments();
			foreach (var arg in args)
			{
				if (_viewModelType.IsAssignableFrom(arg))
				{
					return arg;
				}
			}
			return GetViewModelType(type.BaseType);
		}

		Type GetViewType(Type viewModelType)
		{
			Type viewType;
			if (_viewModelToViewMap.TryGetValue(viewModelType, out viewType))
			{
				return viewType;
			}
			throw new ArgumentException("Can't get view for viewModel " + viewModelType);
		}

		public IView Create(Transform parent, IGuiManager guiManager, IViewModel viewModel)
		{
			var viewType = GetViewType(viewModel.GetType());
			// The view is shown in component display mode under the given parent transform.
			return guiManager.Show(viewType, viewModel, Elravan.Gui.DisplayMode.Component, true, null, parent);
		}
	}
}
