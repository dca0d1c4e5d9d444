/*
 * One-way cancellation flag; each Token it hands out reads this same flag, so one Cancel reaches
 * them all.
 */
namespace Rambo.Common.Cancellation
{
	public class CancellationTokenSource
	{
		public bool IsCancellationRequested { get; private set; }

		public void Cancel()
		{
			IsCancellationRequested = true;
		}

		public CancellationToken Token { get { return new CancellationToken(this); } }
	}
}
