/*
 * Reads an ability card reward's definition id and level from a dynamic object, copying each only
 * when its key is present.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// An ability card a chest gives, and its level.
	/// </summary>
	public class ChestReward_heroAbilityCard
	{
		public ChestReward_heroAbilityCard(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "defId"))
			{
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			
			// A missing level stays 0 and a missing defId stays null; level is converted with
			// toInt and is not nullable, so no value of it means "unset".
			if (global::haxe.root.Reflect.hasField(value, "level"))
			{
				this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			}
			
		}
		
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public int level { get { return this._get_level(); } }
		protected int _get_level() { return this._level; }
		
		protected string _defId;
		protected int _level;
	}
}
