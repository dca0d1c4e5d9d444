/*
 * Forwards map layout queries to the subqueries object, passing each call as a lambda to
 * QueryLock.run along with the shared queries object, and turns the untyped result into a C# type.
 * The slot count comes back as it is; the taken slots become an int array.
 */
using lanvetor.QueryTypes;

namespace lanvetor
{
	/// <summary>
	/// The map layout queries the client asks (MapLayoutQuerires), each under the storage write
	/// lock.
	/// </summary>
	public class QueryAPI_mapLayout
	{
		protected global::evtedor.client.Queries queries;
		protected global::evtedor.modules.maplayouts.MapLayoutQuerires subqueries;
		
		public QueryAPI_mapLayout(global::evtedor.client.Queries queries, global::evtedor.modules.maplayouts.MapLayoutQuerires subqueries)
		{
			this.queries = queries;
			this.subqueries = subqueries;
		}
		
		
		public virtual int GetNumOfSlotsOnHqLevel(int hqLevel)
		{
			return QueryLock.run(this.queries, () => this.subqueries.getNumOfSlotsOnHqLevel(hqLevel));
		}
		
		
		public virtual int[] GetTakenSlots()
		{
			// Each element of the raw result goes through Runtime.toInt, and that conversion runs
			// after QueryLock.run has already returned.
			return DataConvert.array(QueryLock.run(this.queries, () => this.subqueries.getTakenSlots()), (v) => global::haxe.lang.Runtime.toInt(v));
		}
	}
}
