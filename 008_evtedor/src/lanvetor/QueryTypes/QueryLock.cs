using System;

namespace lanvetor.QueryTypes
{
	/// <summary>
	/// How the query facades run a query: the storage refuses writes while it runs, and takes them
	/// again when it ends, also when it throws, so that an answer never changes the state and a
	/// failed query does not leave the storage locked.
	/// </summary>
	public static class QueryLock
	{
		public static T run<T>(global::evtedor.client.Queries queries, Func<T> query)
		{
			queries.context.storage.writeLock = true;
			try
			{
				return query();
			}
			finally
			{
				queries.context.storage.writeLock = false;
			}
		}
	}
}
