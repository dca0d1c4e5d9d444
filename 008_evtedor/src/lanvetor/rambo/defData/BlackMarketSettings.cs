/*
 * Black market settings read from a dynamic object: an auto refresh period as a double, a list of
 * forced-refresh costs as ints, and a lot count truncated to int. All three keys are read without
 * presence checks.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class BlackMarketSettings {

		public BlackMarketSettings(object value) {
			this._autoRefreshPeriod = global::haxe.lang.Runtime.getField_f(value, "autoRefreshPeriod", 332872781, true);
			global::haxe.root.Array<object> costsSource = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "forceRefreshCosts", 1459844150, true)) );
			 int costCount = costsSource.length;
			int[] costs = new int[costCount];
			// Costs keep their source order through the index-preserving countdown loop, and an
			// empty list yields an empty array.
			while (((costCount)-- > 0)) {
				costs[costCount] = global::haxe.lang.Runtime.toInt(costsSource.__get(costCount));
			}
			this._forceRefreshCosts = costs;
			// lotsCount is fetched as a double and cast, so 5.8 is stored as 5.
			this._lotsCount = (int) (global::haxe.lang.Runtime.getField_f(value, "lotsCount", 2064435885, true) );
		}
		
		protected double _autoRefreshPeriod;
		
		public double autoRefreshPeriod { get {
			return this._get_autoRefreshPeriod();
		} }
		
		protected double _get_autoRefreshPeriod() {
			return this._autoRefreshPeriod;
		}
		
		protected int[] _forceRefreshCosts;
		
		public int[] forceRefreshCosts { get {
			return this._get_forceRefreshCosts();
		} }
		
		protected int[] _get_forceRefreshCosts() {
			return this._forceRefreshCosts;
		}
		
		protected int _lotsCount;
		
		public int lotsCount { get {
			return this._get_lotsCount();
		} }
		
		protected int _get_lotsCount() {
			return this._lotsCount;
		}
		
	}
}
