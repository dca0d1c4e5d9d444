/*
 * Base for models that resolve services from a shared container. SetContainer stores the
 * container, runs OnContainerSet, then calls OnDataInited either at once if game data already
 * exists or later through the DataInited event. Child models created here receive the same
 * container and are disposed with their parent, which also calls Dispatcher.Release on itself and
 * detaches from the data event before its own OnDispose hook runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Elravan.Common;
using Rambo.Scenarios;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.ServcieContainer
{
	public abstract class ModelBase : IContainerDependent, IDisposable, IEventSubscriber
	{
		private IServiceContainer _container;
		private bool _isDisposed;
		private readonly List<ModelBase> _models = new List<ModelBase>();

		protected ModelBase()
		{
		}

		[DebuggerStepThrough]
		protected T Use<T>() where T : class, IModelService
		{
			// Before SetContainer the container is null, so this and every service property below
			// fail.
			return _container.Use<T>();
		}

		public void SetContainer(IServiceContainer container)
		{
			_container = container;
			OnContainerSet();

			if(DataCenter.Data != null)
			{
				OnDataInited(Logic.Data);
			}
			else
			{
				DataCenter.DataInited += OnDataInited;
			}
		}

		public virtual void OnContainerSet()
		{
		}

		virtual protected void OnDataInited(GameData gameData)
		{
		}

		public void ShareContainer(IContainerDependent to)
		{
			to.SetContainer(_container);
		}

		public void Dispose()
		{
			// Repeated Dispose calls return here, so children are disposed and the release steps
			// run only once.
			if(_isDisposed)
			{
				return;
			}

			_isDisposed = true;

			_models.ForEach(m => m.Dispose());

			Dispatcher.Release(this);
			DataCenter.DataInited -= OnDataInited;

			OnDispose();
		}

		virtual protected void OnDispose()
		{
		}

		protected T CreateChildModel<T>() where T : ModelBase, new()
		{
			T result = new T();
			
			ShareContainer(result);
			
			_models.Add(result);

			return result;
		}

		protected ISharedLogic Logic
		{
			get { return Use<ISharedLogic>(); }
		}

		protected IDataCenter DataCenter
		{
			get { return Use<IDataCenter>(); }
		}

		protected IEventDispatcher Dispatcher
		{
			get { return Use<IEventDispatcher>(); }
		}
	}
}
