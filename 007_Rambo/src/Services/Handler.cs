/*
 * Abstract base for handlers like those HandlersContainer creates. It stores the container given
 * through SetContainer, runs the OnContainerSet hook, and lets subclasses resolve services with
 * Use once that has happened.
 */
using Elravan.Common;
using Rambo.Common;

namespace Rambo.Services
{
	public abstract class Handler<T>:IHandler<T>, IContainerDependent
	{
		private IServiceContainer _container;

		public abstract void Handle(T handleable);

		protected TService Use<TService>()
			where TService : class, IServiceBase
		{
			return _container.Use<TService>();
		}

		void IContainerDependent.SetContainer(IServiceContainer container)
		{
			_container = container;
			OnContainerSet();
		}

		void IContainerDependent.ShareContainer(IContainerDependent to)
		{
			to.SetContainer(_container);
		}

		public virtual void OnContainerSet()
		{
		}
	}
}
