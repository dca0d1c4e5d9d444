/*
 * One-shot cancellation flag that runs its optional callback only on the first Cancel call; later
 * calls return without running it again.
 */
using System;

namespace Rambo.Common
{
	public class Cancelable:ICancelable
	{
		private readonly Action _canceledAction;

		public Cancelable(Action canceledAction)
		{
			_canceledAction = canceledAction;
		}

		public bool Canceled { get; private set; }

		public void Cancel()
		{
			if (Canceled)
			{
				return;
			}

			Canceled = true;
			if (_canceledAction != null)
			{
				_canceledAction();
			}
		}
	}
}
