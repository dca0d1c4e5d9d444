// Stand-in for RSG's IPromise<T> and Promise<T>: a promise of a value; handlers run when it settles, and a throwing handler rejects the next promise.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace RSG
{
	public interface IPromise<PromisedT>
	{
		IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved);

		IPromise Then(Func<PromisedT, IPromise> onResolved);

		IPromise<PromisedT> Then(Action<PromisedT> onResolved);

		IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform);

		IPromise<PromisedT> Catch(Action<Exception> onRejected);
	}

	public class Promise<PromisedT> : IPromise<PromisedT>
	{
		internal readonly PromiseCore Core = new PromiseCore();

		private PromisedT _value;

		public PromiseState CurState { get { return Core.State; } }

		public void Resolve(PromisedT value)
		{
			_value = value;
			Core.Settle(PromiseState.Resolved, null);
		}

		public void Reject(Exception ex)
		{
			Core.Settle(PromiseState.Rejected, ex);
		}

		public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved)
		{
			var result = new Promise<ConvertedT>();
			Subscribe(v => result.Follow(() => onResolved(v)), result.Reject);
			return result;
		}

		public IPromise Then(Func<PromisedT, IPromise> onResolved)
		{
			var result = new Promise();
			Subscribe(v => result.Follow(() => onResolved(v)), result.Reject);
			return result;
		}

		public IPromise<PromisedT> Then(Action<PromisedT> onResolved)
		{
			return Then(v =>
			{
				onResolved(v);
				return v;
			});
		}

		public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform)
		{
			var result = new Promise<ConvertedT>();
			Subscribe(v => result.Run(() => transform(v)), result.Reject);
			return result;
		}

		/// <summary>A handled rejection resolves the next promise with the default value.</summary>
		public IPromise<PromisedT> Catch(Action<Exception> onRejected)
		{
			var result = new Promise<PromisedT>();
			Subscribe(result.Resolve, e => result.Run(() =>
			{
				onRejected(e);
				return default(PromisedT);
			}));
			return result;
		}

		/// <summary>Resolves with the values in order when every promise has resolved; rejects with the first rejection.</summary>
		public static IPromise<IEnumerable<PromisedT>> All(IEnumerable<IPromise<PromisedT>> promises)
		{
			var list = promises.Select(Of).ToList();
			var values = new PromisedT[list.Count];
			var result = new Promise<IEnumerable<PromisedT>>();
			var remaining = list.Count;
			if (remaining == 0)
				result.Resolve(values);

			for (var i = 0; i < list.Count; i++)
			{
				var index = i;
				list[i].Subscribe(
					v =>
					{
						values[index] = v;
						if (Interlocked.Decrement(ref remaining) == 0 && result.CurState == PromiseState.Pending)
							result.Resolve(values);
					},
					e =>
					{
						if (result.CurState == PromiseState.Pending)
							result.Reject(e);
					});
			}
			return result;
		}

		internal static Promise<PromisedT> Of(IPromise<PromisedT> promise)
		{
			return (Promise<PromisedT>)promise;
		}

		internal void Subscribe(Action<PromisedT> onResolved, Action<Exception> onRejected)
		{
			Core.Subscribe(() => onResolved(_value), onRejected);
		}

		/// <summary>Resolves with what the handler gives; a throw rejects instead.</summary>
		internal void Run(Func<PromisedT> handler)
		{
			PromisedT value;
			try
			{
				value = handler();
			}
			catch (Exception e)
			{
				Reject(e);
				return;
			}
			Resolve(value);
		}

		/// <summary>Settles as the promise the handler returns settles; a throw rejects.</summary>
		internal void Follow(Func<IPromise<PromisedT>> handler)
		{
			Promise<PromisedT> next;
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
