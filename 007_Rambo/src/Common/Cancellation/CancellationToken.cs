/*
 * Read-only view of a CancellationTokenSource; a default token with no source never reports
 * cancellation.
 */
namespace Rambo.Common.Cancellation
{
	public struct CancellationToken
	{
		private readonly CancellationTokenSource _source;

		public CancellationToken(CancellationTokenSource source)
		{
			_source = source;
		}

		public bool IsCancellationRequested { get { return _source != null && _source.IsCancellationRequested; } }
	}
}
