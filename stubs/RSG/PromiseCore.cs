// Stand-in for RSG's promise bookkeeping: the state, the rejection and the handlers waiting for either, shared by Promise and Promise<T>.
using System;
using System.Collections.Generic;

namespace RSG
{
	internal sealed class PromiseCore
	{
		private List<Action> _onResolved = new List<Action>();
		private List<Action<Exception>> _onRejected = new List<Action<Exception>>();

		public PromiseState State { get; private set; }

		public Exception Rejection { get; private set; }

		/// <summary>Settles once; a second resolve or reject throws. Waiting handlers run at once, in the order they came.</summary>
		public void Settle(PromiseState state, Exception rejection)
		{
			List<Action> resolved;
			List<Action<Exception>> rejected;
			lock (this)
			{
				if (State != PromiseState.Pending)
					throw new InvalidOperationException("Attempt to " + (state == PromiseState.Resolved ? "resolve" : "reject") + " a promise that is already in state " + State);

				State = state;
				Rejection = rejection;
				resolved = _onResolved;
				rejected = _onRejected;
				_onResolved = null;
				_onRejected = null;
			}

			if (state == PromiseState.Resolved)
				resolved.ForEach(h => h());
			else
				rejected.ForEach(h => h(rejection));
		}

		/// <summary>Runs the matching handler now if settled, else when it settles.</summary>
		public void Subscribe(Action onResolved, Action<Exception> onRejected)
		{
			lock (this)
			{
				if (State == PromiseState.Pending)
				{
					_onResolved.Add(onResolved);
					_onRejected.Add(onRejected);
					return;
				}
			}

			if (State == PromiseState.Resolved)
				onResolved();
			else
				onRejected(Rejection);
		}
	}
}
