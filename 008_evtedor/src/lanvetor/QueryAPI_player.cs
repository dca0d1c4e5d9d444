/*
 * Forwards player queries to the subqueries object, with each call wrapped in a lambda that
 * QueryLock.run executes along with the shared queries object, and turns the untyped results into
 * C# types. Dock capacity and dock space come back as string-to-int dictionaries. The rename cost
 * is returned as it is.
 */
using lanvetor.QueryTypes;

namespace lanvetor
{
	/// <summary>
	/// The player queries the client asks (PlayerQueries), each under the storage write lock.
	/// </summary>
	public class QueryAPI_player
	{
		protected global::evtedor.client.Queries queries;
		protected global::evtedor.modules.player.PlayerQueries subqueries;
		
		public QueryAPI_player(global::evtedor.client.Queries queries, global::evtedor.modules.player.PlayerQueries subqueries)
		{
			this.queries = queries;
			this.subqueries = subqueries;
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, int> GetDockCapacity()
		{
			// The dictionary is built after QueryLock.run returns. Keys pass through unchanged and
			// every value goes through Runtime.toInt, so a raw value of 12 becomes the int 12
			// under the same key.
			return DataConvert.dictionary(QueryLock.run(this.queries, () => this.subqueries.getDockCapacity()), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, int> GetDockSpace()
		{
			return DataConvert.dictionary(QueryLock.run(this.queries, () => this.subqueries.getDockSpace()), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
		}
		
		
		/// <summary>
		/// This one needs no conversion step, because QueryLock.run already yields the int that
		/// nextRenameCost returns.
		/// </summary>
		public virtual int NextRenameCost()
		{
			return QueryLock.run(this.queries, () => this.subqueries.nextRenameCost());
		}
	}
}
