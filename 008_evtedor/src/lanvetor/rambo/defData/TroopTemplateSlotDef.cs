/*
 * Represents one template slot with an optional restriction. When present, the restriction is
 * built by type name through ChildClassFactory and cast to RestrictionsDef; otherwise the property
 * returns null.
 */
namespace lanvetor.rambo.defData
{
	public class TroopTemplateSlotDef
	{
		protected RestrictionsDef _restriction;

		public TroopTemplateSlotDef(object value)
		{
			if (haxe.root.Reflect.hasField(value, "restriction"))
			{
				_restriction = (RestrictionsDef)ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
		}
		public RestrictionsDef restriction
		{
			get
			{
				return _get_restriction();
			}
		}

		protected RestrictionsDef _get_restriction()
		{
			return _restriction;
		}
	}
}
