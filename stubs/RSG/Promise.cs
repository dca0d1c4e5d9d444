// Stand-in for RSG's IPromise and Promise: a promise without a value; handlers run when it settles, and a throwing handler rejects the next promise.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace RSG
{
	public interface IPromise
	{
		IPromise Then(Action onResolved);

		IPromise Then(Func<IPromise> onResolved);

		IPromise ThenAll(Func<IEnumerable<IPromise>> chain);

		IPromise<IEnumerable<ConvertedT>> ThenAll<ConvertedT>(Func<IEnumerable<IPromise<ConvertedT>>> chain);

		IPromise Catch(Action<Exception> onRejected);
	}

	public class Promise : IPromise
	{
		internal readonly PromiseCore Core = new PromiseCore();

		public PromiseState CurState { get { return Core.State; } }

		public void Resolve()
		{
			Core.Settle(PromiseState.Resolved, null);
		}

		public void Reject(Exception ex)
		{
			Core.Settle(PromiseState.Rejected, ex);
		}

		public IPromise Then(Action onResolved)
		{
			var result = new Promise();
			Core.Subscribe(() => result.Run(onResolved), result.Reject);
			return result;
		}

		public IPromise Then(Func<IPromise> onResolved)
		{
			var result = new Promise();
			Core.Subscribe(() => result.Follow(onResolved), result.Reject);
			return result;
		}

		public IPromise ThenAll(Func<IEnumerable<IPromise>> chain)
		{
			return Then(() => All(chain()));
		}

		public IPromise<IEnumerable<ConvertedT>> ThenAll<ConvertedT>(Func<IEnumerable<IPromise<ConvertedT>>> chain)
		{
			var result = new Promise<IEnumerable<ConvertedT>>();
			Core.Subscribe(() => result.Follow(() => Promise<ConvertedT>.All(chain())), result.Reject);
			return result;
		}

		public IPromise Catch(Action<Exception> onRejected)
		{
			var result = new Promise();
			Core.Subscribe(result.Resolve, e => result.Run(() => onRejected(e)));
			return result;
		}

		/// <summary>Resolves when every promise has resolved; rejects with the first rejection.</summary>
		public static IPromise All(params IPromise[] promises)
		{
			return All((IEnumerable<IPromise>)promises);
		}

		public static IPromise All(IEnumerable<IPromise> promises)
		{
			var list = promises.ToList();
			var result = new Promise();
			var remaining = list.Count;
			if (remaining == 0)
				result.Resolve();

			foreach (var promise in list)
			{
				Of(promise).Subscribe(
					() =>
					{
						if (Interlocked.Decrement(ref remaining) == 0 && result.CurState == PromiseState.Pending)
							result.Resolve();
					},
					e =>
					{
						if (result.CurState == PromiseState.Pending)
							result.Reject(e);
					});
			}
			return result;
		}

		public static IPromise Resolved()
		{
			var result = new Promise();
			result.Resolve();
			return result;
		}

		public static IPromise Rejected(Exception ex)
		{
			var result = new Promise();
			result.Reject(ex);
			return result;
		}

		internal static PromiseCore Of(IPromise promise)
		{
			// This stub casts every promise to its own Promise class, so any other IPromise
			// implementation passed to All throws InvalidCastException. RSG's All instead chains
			// through each promise's own interface methods.
			return ((Promise)promise).Core;
		}

		/// <summary>Runs the handler, then resolves; a throw rejects instead.</summary>
		internal void Run(Action handler)
		{
			try
			{
				handler();
			}
			catch (Exception e)
			{
				Reject(e);
				return;
			}
			Resolve();
		}

		/// <summary>Settles as the promise the handler returns settles; a throw rejects.</summary>
		internal void Follow(Func<IPromise> handler)
		{
			PromiseCore next;
			try
			{
				next = Of(handler());
			}
			catch (Exception e)
			{
				Reject(e);
				return;
			}
			next.Subscribe(Resolve, Reject);
		}
	}
}
