/*
 * Stores a service container given through SetContainer, then calls the OnContainerSet hook.
 * ShareContainer passes the container on, and Use resolves services from it, so Use needs
 * SetContainer to have run first.
 */
using Elravan.Common;

namespace Rambo.Common
{
	public abstract class ContainerDependent:IContainerDependent
	{
		protected IServiceContainer Container { get; private set; }

		void IContainerDependent.SetContainer(IServiceContainer container)
		{
			Container = container;
			OnContainerSet();
		}

		public void ShareContainer(IContainerDependent to)
		{
			to.SetContainer(Container);
		}

		public virtual void OnContainerSet()
		{
		}

		protected T Use<T>() where T : IServiceBase
		{
			return Container.Use<T>();
		}
	}
}
