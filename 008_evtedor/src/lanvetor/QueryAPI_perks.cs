/*
 * Forwards a single storage query to the perks subqueries. The shared writeLock flag on
 * queries.context.storage is held true during the call and cleared on return or on a rethrown
 * exception.
 */
namespace lanvetor
{
	public class QueryAPI_perks
	{
		protected global::evtedor.client.Queries queries;
		protected global::evtedor.modules.perks.PerksQueries subqueries;
		
		public QueryAPI_perks(global::evtedor.client.Queries queries, global::evtedor.modules.perks.PerksQueries subqueries)
		{
			this.queries = queries;
			this.subqueries = subqueries;
			
		}
		
		/// <summary>
		/// Bool answer for defId, returned unchanged.
		/// </summary>
		public virtual bool IsStoragePerkable(string defId)
		{
			bool result;
			try
			{
				queries.context.storage.writeLock = true;
				
				bool _tmp = this.subqueries.isStoragePerkable(defId);
				
				queries.context.storage.writeLock = false;
				result = _tmp;
			}
			catch (global::System.Exception _g)
			{
				global::haxe.lang.Exceptions.exception = _g;
				
				queries.context.storage.writeLock = false;
				throw;
			}
			
			return result;
		}
		
		
	}
}
