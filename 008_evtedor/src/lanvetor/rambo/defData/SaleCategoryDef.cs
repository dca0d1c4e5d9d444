/*
 * Sale category base that holds only an optional integer moneySpent.
 */
namespace lanvetor.rambo.defData
{
	public class SaleCategoryDef
	{
		public SaleCategoryDef(object value)
		{
			unchecked
			{
				if (global::haxe.root.Reflect.hasField(value, "moneySpent"))
				{
					// Stored as int?, so a missing key stays null and can be told apart from an
					// explicit 0.
					this._moneySpent = (int?) global::haxe.lang.Runtime.toInt(((object) (global::haxe.lang.Runtime.getField(value, "moneySpent", 1204563214, true)) ));
				}
				
			}
		}
		
		protected int? _moneySpent;
		
		public int? moneySpent
		{
			get
			{
				return ((int?) this._get_moneySpent() );
			}
			
		}
		
		
		protected int? _get_moneySpent()
		{
			return ((int?) this._moneySpent );
		}
		
	}
}
