/*
 * Failure that carries the loading task it refers to.
 */
using System;

namespace Rambo.Initialization.Promise
{
	public class LoadingTaskFailedException : System.Exception
	{
		public LoadingTaskFailedException(ILoadingTask task)
		{
			Task = task;
		}

		public ILoadingTask Task { get; private set; }
	}
}
