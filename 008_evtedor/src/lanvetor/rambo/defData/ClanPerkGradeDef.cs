using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// One grade of a clan perk pack: the time its research takes.
	/// </summary>
	public class ClanPerkGradeDef
	{
		public ClanPerkGradeDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "researchTime"))
			{
				this._researchTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "researchTime", 422874376, true));
			}
			
		}
		
		public double researchTime { get { return this._get_researchTime(); } }
		protected double _get_researchTime() { return this._researchTime; }
		
		protected double _researchTime;
	}
}
