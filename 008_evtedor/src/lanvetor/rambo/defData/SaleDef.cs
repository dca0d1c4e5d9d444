/*
 * Top-level sale definition. It reads a required activity string, an optional disabled flag and a
 * numeric payingStatusExpirationTime. It then passes the nested type object to SaleDef_type, which
 * decides key by key which category lists exist.
 */
namespace lanvetor.rambo.defData
{
	public class SaleDef
	{
		public SaleDef(object value)
		{
			unchecked
			{
				// activity and type are read without a hasField guard, so the input must contain
				// both.
				this._activity = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "activity", 1706175951, true)) ));
				if (global::haxe.root.Reflect.hasField(value, "disabled"))
				{
					// bool? keeps three states: null when the key is missing, otherwise the
					// converted true or false; callers decide what null means.
					this._disabled = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "disabled", 2080653692, true)) ));
				}
				
				// Kept as the double that was read, with no unit conversion or int cast here.
				this._payingStatusExpirationTime = global::haxe.lang.Runtime.getField_f(value, "payingStatusExpirationTime", 311416648, true);
				// The whole nested object goes to SaleDef_type, where each category key is
				// optional.
				this._type = new global::lanvetor.rambo.defData.SaleDef_type(((object) (global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)) ));
			}
		}
		
		protected string _activity;
		
		protected bool? _disabled;
		
		protected double _payingStatusExpirationTime;
		
		protected global::lanvetor.rambo.defData.SaleDef_type _type;
		
		public global::lanvetor.rambo.defData.SaleDef_type type
		{
			get
			{
				return ((global::lanvetor.rambo.defData.SaleDef_type) this._get_type() );
			}
			
		}
		
		
		public double payingStatusExpirationTime
		{
			get
			{
				return ((double) this._get_payingStatusExpirationTime() );
			}
			
		}
		
		
		public bool? disabled
		{
			get
			{
				return ((bool?) this._get_disabled() );
			}
			
		}
		
		
		public string activity
		{
			get
			{
				return ((string) this._get_activity() );
			}
			
		}
		
		
		protected string _get_activity()
		{
			return ((string) this._activity );
		}
		
		
		protected bool? _get_disabled()
		{
			return ((bool?) this._disabled );
		}
		
		
		protected double _get_payingStatusExpirationTime()
		{
			return ((double) this._payingStatusExpirationTime );
		}
		
		
		protected global::lanvetor.rambo.defData.SaleDef_type _get_type()
		{
			return ((global::lanvetor.rambo.defData.SaleDef_type) this._type );
		}
		
	}
}
