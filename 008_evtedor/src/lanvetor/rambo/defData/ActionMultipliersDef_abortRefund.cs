using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The share of the cost refunded when an upgrade or a build is aborted.
	/// </summary>
	public class ActionMultipliersDef_abortRefund
	{
		public ActionMultipliersDef_abortRefund(object value)
		{
			// Without this check the field would be read even when the definition leaves it out;
			// absent fields keep the default null of double?.
			if (global::haxe.root.Reflect.hasField(value, "mapItemBuildAbort"))
			{
				// The raw field is read twice, once for the null test and once for the conversion;
				// a null stored value maps to null rather than 0.
				this._mapItemBuildAbort = ( (global::haxe.lang.Runtime.getField(value, "mapItemBuildAbort", 2099482705, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "mapItemBuildAbort", 2099482705, true))) );
			}
			
			// Same pattern as above: absence or null leaves the value null, which is not the same
			// as a multiplier of 0.
			if (global::haxe.root.Reflect.hasField(value, "mapItemBuildAbortMaterialsRefund"))
			{
				this._mapItemBuildAbortMaterialsRefund = ( (global::haxe.lang.Runtime.getField(value, "mapItemBuildAbortMaterialsRefund", 833847859, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "mapItemBuildAbortMaterialsRefund", 833847859, true))) );
			}
			
			// Each multiplier is independent; leaving one out does not affect the others.
			if (global::haxe.root.Reflect.hasField(value, "mapItemUpgradeAbortRefund"))
			{
				this._mapItemUpgradeAbortRefund = ( (global::haxe.lang.Runtime.getField(value, "mapItemUpgradeAbortRefund", 1604728507, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "mapItemUpgradeAbortRefund", 1604728507, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "upgradeActionRefund"))
			{
				this._upgradeActionRefund = ( (global::haxe.lang.Runtime.getField(value, "upgradeActionRefund", 1345747850, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "upgradeActionRefund", 1345747850, true))) );
			}
			
			// A null here has to be handled by the reader, since no fallback value is stored.
			if (global::haxe.root.Reflect.hasField(value, "upgradeUnitRefund"))
			{
				this._upgradeUnitRefund = ( (global::haxe.lang.Runtime.getField(value, "upgradeUnitRefund", 331657688, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "upgradeUnitRefund", 331657688, true))) );
			}
			
			// This is the last optional field; the object is complete once the constructor
			// returns.
			if (global::haxe.root.Reflect.hasField(value, "upgradeMineRefund"))
			{
				this._upgradeMineRefund = ( (global::haxe.lang.Runtime.getField(value, "upgradeMineRefund", 552872743, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "upgradeMineRefund", 552872743, true))) );
			}
			
		}
		
		/// <summary>
		/// Each getter goes through a protected method, so a subclass can override the read while
		/// the field stays unchanged.
		/// </summary>
		public double? mapItemBuildAbort { get { return this._get_mapItemBuildAbort(); } }
		protected double? _get_mapItemBuildAbort() { return this._mapItemBuildAbort; }
		
		public double? mapItemBuildAbortMaterialsRefund { get { return this._get_mapItemBuildAbortMaterialsRefund(); } }
		protected double? _get_mapItemBuildAbortMaterialsRefund() { return this._mapItemBuildAbortMaterialsRefund; }
		
		public double? mapItemUpgradeAbortRefund { get { return this._get_mapItemUpgradeAbortRefund(); } }
		protected double? _get_mapItemUpgradeAbortRefund() { return this._mapItemUpgradeAbortRefund; }
		
		public double? upgradeActionRefund { get { return this._get_upgradeActionRefund(); } }
		protected double? _get_upgradeActionRefund() { return this._upgradeActionRefund; }
		
		public double? upgradeUnitRefund { get { return this._get_upgradeUnitRefund(); } }
		protected double? _get_upgradeUnitRefund() { return this._upgradeUnitRefund; }
		
		public double? upgradeMineRefund { get { return this._get_upgradeMineRefund(); } }
		protected double? _get_upgradeMineRefund() { return this._upgradeMineRefund; }
		
		/// <summary>
		/// Set only in the constructor; no other code here writes these fields.
		/// </summary>
		protected double? _mapItemBuildAbort;
		protected double? _mapItemBuildAbortMaterialsRefund;
		protected double? _mapItemUpgradeAbortRefund;
		protected double? _upgradeActionRefund;
		protected double? _upgradeUnitRefund;
		protected double? _upgradeMineRefund;
	}
}
