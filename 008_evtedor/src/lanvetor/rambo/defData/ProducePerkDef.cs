/*
 * Keeps the one required resourceType string from the source object and returns it through
 * resourceType. PerkTypeDef parses both mineProduce and zoneProduce with this type.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class ProducePerkDef
	{
		
		public ProducePerkDef(object value)
		{
			this._resourceType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "resourceType", 342620840, true));
		}
		
		
		protected string _resourceType;
		
		public string resourceType
		{
			get
			{
				return this._get_resourceType();
			}
		}
		
		
		protected string _get_resourceType()
		{
			return this._resourceType;
		}
		
	}
}
