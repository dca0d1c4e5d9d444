/*
 * Holds two flags, poor and rich, converted with Runtime.toBool from the source object's fields of
 * the same names. Both are required and are set once in the constructor.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class PermissionForPlayerClassesDef
	{
		
		public PermissionForPlayerClassesDef(object value)
		{
			this._poor = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "poor", 1247576290, true));
			// The flags are independent, so both, either or neither may be true.
			this._rich = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "rich", 1269454364, true));
		}
		
		
		protected bool _poor;
		
		protected bool _rich;
		
		public bool rich
		{
			get
			{
				return this._get_rich();
			}
		}
		
		
		public bool poor
		{
			get
			{
				return this._get_poor();
			}
		}
		
		
		protected bool _get_poor()
		{
			return this._poor;
		}
		
		
		protected bool _get_rich()
		{
			return this._rich;
		}
		
	}
}
