/*
 * Reads a hero-part reward: a definition id and a min and max amount, each copied only when the
 * source object has the key.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Hero parts a chest gives: the hero and the range of the amount.
	/// </summary>
	public class ChestReward_heroPart
	{
		public ChestReward_heroPart(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "defId"))
			{
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			
			// min and max are read separately and never compared here, so nothing ensures min <=
			// max; an object with only max 5 gives min 0 and max 5.
			if (global::haxe.root.Reflect.hasField(value, "min"))
			{
				this._min = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "min", 5443986, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "max"))
			{
				this._max = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "max", 5442212, true));
			}
			
		}
		
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public int min { get { return this._get_min(); } }
		protected int _get_min() { return this._min; }
		
		public int max { get { return this._get_max(); } }
		protected int _get_max() { return this._max; }
		
		protected string _defId;
		protected int _min;
		protected int _max;
	}
}
