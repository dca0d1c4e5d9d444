using lanvetor.QueryTypes;

namespace lanvetor
{
	/// <summary>
	/// The hero queries the client asks (HeroesQueries), each under the storage write lock.
	/// </summary>
	public class QueryAPI_heroes
	{
		protected global::evtedor.client.Queries queries;
		protected global::evtedor.modules.heroes.HeroesQueries subqueries;
		
		public QueryAPI_heroes(global::evtedor.client.Queries queries, global::evtedor.modules.heroes.HeroesQueries subqueries)
		{
			this.queries = queries;
			this.subqueries = subqueries;
		}
		
		
		/// <summary>
		/// With checkExistance an unknown hero def throws; the client passes false where the def
		/// may be missing.
		/// </summary>
		public virtual bool CheckRareHero(string defId, bool checkExistance = true)
		{
			return QueryLock.run(this.queries, () => this.subqueries.checkRareHero(defId, checkExistance));
		}
		
		
		public virtual int GetExpertiseLevel(int points)
		{
			return QueryLock.run(this.queries, () => this.subqueries.getExpertiseLevel(points));
		}
		
		
		/// <summary>
		/// The boost a rare hero would get from the donor heroes given by id.
		/// </summary>
		public virtual global::lanvetor.rambo.defData.HeroBoostData CalculateDonorsRareBoostData(int[] heroIds)
		{
			return new global::lanvetor.rambo.defData.HeroBoostData(QueryLock.run(this.queries, () => this.subqueries.calculateDonorsRareBoostData((global::haxe.root.Array) global::lanvetor.SharedLogic.HaxeArgs.convert(heroIds))));
		}
	}
}
