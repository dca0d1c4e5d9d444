/*
 * Base type for offer rewards holding an optional amount, a title text, a description text and an
 * optional detailed flag. The constructor copies each field only when the source object has it,
 * keeping amount and detailed nullable so null data stays null. After construction, Dispatch
 * applies single-field updates: it takes a path stack, changes the field named on top and raises
 * that field's change event with the new value. ChestOfferRewardDef calls this constructor first
 * and inherits Dispatch unchanged.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The base of an offer's reward: the amount given, the texts the offer shows for it and whether it is
	/// shown in the detailed block.
	/// </summary>
	public class CommonOfferRewardDef : global::lanvetor.rambo.gameData.IDispatcher
	{
		public CommonOfferRewardDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "amount"))
			{
				this._amount = ( (global::haxe.lang.Runtime.getField(value, "amount", 1426264536, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "amount", 1426264536, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "titleText"))
			{
				this._titleText = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "titleText", 1889843813, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "descText"))
			{
				this._descText = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "descText", 1932874654, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "detailed"))
			{
				// detailed uses the same double read as amount: null in the data gives null, not
				// false.
				this._detailed = ( (global::haxe.lang.Runtime.getField(value, "detailed", 1084899632, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "detailed", 1084899632, true))) );
			}
		}
		
		public event global::System.Action<int?> amountChanged;
		public int? amount { get { return this._get_amount(); } }
		protected int? _get_amount() { return this._amount; }
		
		public event global::System.Action<string> titleTextChanged;
		public string titleText { get { return this._get_titleText(); } }
		protected string _get_titleText() { return this._titleText; }
		
		public event global::System.Action<string> descTextChanged;
		public string descText { get { return this._get_descText(); } }
		protected string _get_descText() { return this._descText; }
		
		public event global::System.Action<bool?> detailedChanged;
		public bool? detailed { get { return this._get_detailed(); } }
		protected bool? _get_detailed() { return this._detailed; }
		
		/// <summary>
		/// Every field here is a leaf, so a known name with more path segments below it throws.
		/// Example: a stack holding only amount with value 5 sets amount to 5, fires
		/// amountChanged(5) and returns true; a null value sets amount to null instead.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "amount":
				{
					if (!tmp)
					{
						this._amount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						// The event fires only when something has subscribed; the field is updated
						// either way.
						if (this.amountChanged != null)
						{
							this.amountChanged(this._amount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: amount");
					}
				}
				break;
				case "titleText":
				{
					if (!tmp)
					{
						this._titleText = global::haxe.lang.Runtime.toString(value);
						if (this.titleTextChanged != null)
						{
							this.titleTextChanged(this._titleText);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: titleText");
					}
				}
				break;
				case "descText":
				{
					if (!tmp)
					{
						this._descText = global::haxe.lang.Runtime.toString(value);
						if (this.descTextChanged != null)
						{
							this.descTextChanged(this._descText);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: descText");
					}
				}
				break;
				case "detailed":
				{
					if (!tmp)
					{
						this._detailed = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.detailedChanged != null)
						{
							this.detailedChanged(this._detailed);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: detailed");
					}
				}
				break;
				default:
				{
					// An unknown name, including the id and count of ChestOfferRewardDef, is
					// pushed back so the stack is left as given, and false tells the caller
					// nothing was applied.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int? _amount;
		protected string _titleText;
		protected string _descText;
		protected bool? _detailed;
	}
}
