/*
 * Wraps an action, or a one-argument action, that Handle runs only until Cancel is called. The
 * optional cancel callback goes to Cancelable, and a null action makes Handle do nothing.
 */
using System;

namespace Rambo.Common
{
	public class CancelableAction:Cancelable
	{
		private readonly Action _action;

		public CancelableAction(Action action, Action cancelAction = null)
			:base(cancelAction)
		{
			_action = action;
		}

		public void Handle()
		{
			if (Canceled || _action == null)
			{
				return;
			}

			_action();
		}
	}
	
	public class CancelableAction<T>:Cancelable
	{
		private readonly Action<T> _action;

		public CancelableAction(Action<T> action, Action cancelAction = null)
			:base(cancelAction)
		{
			_action = action;
		}

		public void Handle(T argument)
		{
			if (Canceled || _action == null)
			{
				return;
			}

			_action(argument);
		}
	}
}
