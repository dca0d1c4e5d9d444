using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Hero ability cards a hero cell gives.
	/// </summary>
	public class HeroCellHeroAbilitiesReward
	{
		public HeroCellHeroAbilitiesReward(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "mainAbility"))
			{
				this._mainAbility = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "mainAbility", 1313782385, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroAbilitiesPack"))
			{
				this._heroAbilitiesPack = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "heroAbilitiesPack", 847699751, true));
			}
			
		}
		
		public string mainAbility { get { return this._get_mainAbility(); } }
		protected string _get_mainAbility() { return this._mainAbility; }
		
		public string heroAbilitiesPack { get { return this._get_heroAbilitiesPack(); } }
		protected string _get_heroAbilitiesPack() { return this._heroAbilitiesPack; }
		
		protected string _mainAbility;
		protected string _heroAbilitiesPack;
	}
}
