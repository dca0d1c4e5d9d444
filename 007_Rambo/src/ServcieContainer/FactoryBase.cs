/*
 * Base for factories living in a service container: SetContainer stores the container and then
 * runs the overridable OnContainerSet hook, ShareContainer hands that container to another
 * dependent, and Dispose marks it disposed.
 */
using System;
using Elravan.Common;

namespace Rambo.ServcieContainer
{
	public class FactoryBase : IServiceBase, IContainerDependent, IDisposable
	{
		protected IServiceContainer Container { get; private set; }
		public bool IsDisposed	{ get; private set;	}
		
		protected void OnDispose()
		{
		}

		public void Dispose()
		{
			OnDispose();
			IsDisposed = true;
		}

		public virtual void OnContainerSet()
		{
		}
		
		public void SetContainer(IServiceContainer container)
		{
			Container = container;
			OnContainerSet();
		}

		public void ShareContainer(IContainerDependent to)
		{
			to.SetContainer(Container);
		}
	}
}
