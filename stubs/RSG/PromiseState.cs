// Stand-in for RSG's PromiseState: where a promise stands.
namespace RSG
{
	public enum PromiseState
	{
		Pending,
		Rejected,
		Resolved
	}
}
