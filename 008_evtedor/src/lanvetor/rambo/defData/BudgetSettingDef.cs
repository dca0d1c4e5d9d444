using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The budget of offers for one player status.
	/// </summary>
	public class BudgetSettingDef
	{
		public BudgetSettingDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "budget"))
			{
				// The stored null test keeps an explicit null from becoming 0.
				this._budget = ( (global::haxe.lang.Runtime.getField(value, "budget", 1329795589, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "budget", 1329795589, true))) );
			}
			
			// The multiplier is stored on its own; this class never combines it with budget.
			if (global::haxe.root.Reflect.hasField(value, "multiplier"))
			{
				this._multiplier = ( (global::haxe.lang.Runtime.getField(value, "multiplier", 18409345, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "multiplier", 18409345, true))) );
			}
			
		}
		
		public double? budget { get { return this._get_budget(); } }
		protected double? _get_budget() { return this._budget; }
		
		/// <summary>
		/// Callers must handle null, since no fallback value is set.
		/// </summary>
		public double? multiplier { get { return this._get_multiplier(); } }
		protected double? _get_multiplier() { return this._multiplier; }
		
		protected double? _budget;
		protected double? _multiplier;
	}
}
