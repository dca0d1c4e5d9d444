/*
 * Turns the nested reward object into a dictionary that maps each of its field names to an int
 * count. The dictionary is built once in the constructor.
 */
namespace lanvetor.rambo.defData
{
	using System.Collections.Generic;
	using haxe.lang;
	
	public class CommonVariablesDef_clearTransientMapItemDebrisValues
	{
		public CommonVariablesDef_clearTransientMapItemDebrisValues(object value)
		{
			object rewardObject = Runtime.getField(value, "reward", 186260335, true);
			Dictionary<string, int> resourceToCount = new Dictionary<string, int>();
			int index = 0;
			global::haxe.root.Array resources = global::haxe.root.Reflect.fields(rewardObject);
			while (( index < resources.length )) {
				string resource = Runtime.toString(resources.__get(index));
				 ++index;
				// Each name is looked up again with Reflect.field on the same reward object, so
				// every count pairs with its own name. Dictionary.Add throws ArgumentException if
				// a name repeats.
				resourceToCount.Add(resource, Runtime.toInt(global::haxe.root.Reflect.field(rewardObject, resource)));
			}
			_reward = resourceToCount;
		}
		protected Dictionary<string, int> _reward = default(Dictionary<string, int>);
	    public Dictionary<string, int> reward { get {return _get_reward();}}
		
		protected Dictionary<string, int> _get_reward() {return _reward;}
	
	}
}
