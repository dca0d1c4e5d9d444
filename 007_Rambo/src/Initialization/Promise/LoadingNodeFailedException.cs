/*
 * Exceptions for loading nodes: a failure that carries the failing node, plus a memberless
 * cancellation type.
 */
using System;
using Rambo.Initialization.Abstract;

namespace Rambo.Initialization.Promise
{
	public class LoadingNodeFailedException : System.Exception
	{
		public LoadingNodeFailedException(ILoadingNode node, string message = null, Exception exception = null) :
			base(message, exception)
		{
			Node = node;
		}

		public ILoadingNode Node { get; private set; }
	}

	public class LoadingCanceledException : Exception
	{
	}
}
