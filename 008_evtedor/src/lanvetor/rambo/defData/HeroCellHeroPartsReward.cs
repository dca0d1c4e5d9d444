using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Hero parts a hero cell gives.
	/// </summary>
	public class HeroCellHeroPartsReward
	{
		public HeroCellHeroPartsReward(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "mainHero"))
			{
				this._mainHero = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "mainHero", 495824083, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroPartsPack"))
			{
				this._heroPartsPack = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "heroPartsPack", 1943108799, true));
			}
			
		}
		
		public string mainHero { get { return this._get_mainHero(); } }
		protected string _get_mainHero() { return this._mainHero; }
		
		public string heroPartsPack { get { return this._get_heroPartsPack(); } }
		protected string _get_heroPartsPack() { return this._heroPartsPack; }
		
		protected string _mainHero;
		protected string _heroPartsPack;
	}
}
