/*
 * Wraps a single required string, statue, which is read from the source object in the constructor
 * and exposed unchanged through a read-only property.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class PersonalHeadHuntingRewardDef
	{
		
		public PersonalHeadHuntingRewardDef(object value)
		{
			this._statue = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "statue", 100394788, true));
		}
		
		
		protected string _statue;
		
		public string statue
		{
			get
			{
				return this._get_statue();
			}
		}
		
		
		protected string _get_statue()
		{
			return this._statue;
		}
		
	}
}
