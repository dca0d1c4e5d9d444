/*
 * Describes one running resource sale: which resource and how much, its gold cost, discount,
 * group, end time and start session. Only endTime is required; every other field is copied when
 * present, and the nullable ones become null when present but null. Dispatch applies later
 * single-field updates by name, stores the converted value and raises that field's Changed event.
 * It returns false for names it does not know, so a caller can route them elsewhere.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A resource sale running now.
	/// </summary>
	public class ResourceSaleData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ResourceSaleData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "resourceType"))
			{
				this._resourceType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "resourceType", 342620840, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "resourceAmount"))
			{
				// An absent field and a present-but-null field both end as null. Only a non-null
				// value is converted, so a missing amount is never confused with zero.
				this._resourceAmount = ( (global::haxe.lang.Runtime.getField(value, "resourceAmount", 19558726, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "resourceAmount", 19558726, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "goldCost"))
			{
				this._goldCost = ( (global::haxe.lang.Runtime.getField(value, "goldCost", 2052410637, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "goldCost", 2052410637, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "discount"))
			{
				this._discount = ( (global::haxe.lang.Runtime.getField(value, "discount", 728763585, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "discount", 728763585, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "group"))
			{
				this._group = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "group", 435467071, true));
			}
			
			// endTime is read without a presence check, unlike the fields around it.
			this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
			// startSession is a plain int. When absent it stays at the int default 0, which cannot
			// be told apart from a real value of 0.
			if (global::haxe.root.Reflect.hasField(value, "startSession"))
			{
				this._startSession = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "startSession", 88341268, true));
			}
			
		}
		
		public event global::System.Action<string> resourceTypeChanged;
		public string resourceType { get { return this._get_resourceType(); } }
		protected string _get_resourceType() { return this._resourceType; }
		
		public event global::System.Action<int?> resourceAmountChanged;
		public int? resourceAmount { get { return this._get_resourceAmount(); } }
		protected int? _get_resourceAmount() { return this._resourceAmount; }
		
		public event global::System.Action<int?> goldCostChanged;
		public int? goldCost { get { return this._get_goldCost(); } }
		protected int? _get_goldCost() { return this._goldCost; }
		
		public event global::System.Action<double?> discountChanged;
		public double? discount { get { return this._get_discount(); } }
		protected double? _get_discount() { return this._discount; }
		
		public event global::System.Action<string> groupChanged;
		public string group { get { return this._get_group(); } }
		protected string _get_group() { return this._group; }
		
		public event global::System.Action<double> endTimeChanged;
		public double endTime { get { return this._get_endTime(); } }
		protected double _get_endTime() { return this._endTime; }
		
		public event global::System.Action<int> startSessionChanged;
		public int startSession { get { return this._get_startSession(); } }
		protected int _get_startSession() { return this._startSession; }
		
		/// <summary>
		/// Pops the name and sets tmp when more segments remain. Every field here is a leaf, so
		/// such a path throws an exception naming the field. After a store, the Changed event
		/// receives the field's new value, so a handler that reads the property sees the same
		/// value.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "resourceType":
				{
					if (!tmp)
					{
						this._resourceType = global::haxe.lang.Runtime.toString(value);
						if (this.resourceTypeChanged != null)
						{
							this.resourceTypeChanged(this._resourceType);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: resourceType");
					}
				}
				break;
				case "resourceAmount":
				{
					if (!tmp)
					{
						// For example, a value of 5 stores 5 and raises resourceAmountChanged(5).
						// A null value stores null and raises the event with null.
						this._resourceAmount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.resourceAmountChanged != null)
						{
							this.resourceAmountChanged(this._resourceAmount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: resourceAmount");
					}
				}
				break;
				case "goldCost":
				{
					if (!tmp)
					{
						this._goldCost = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.goldCostChanged != null)
						{
							this.goldCostChanged(this._goldCost);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: goldCost");
					}
				}
				break;
				case "discount":
				{
					if (!tmp)
					{
						this._discount = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.discountChanged != null)
						{
							this.discountChanged(this._discount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: discount");
					}
				}
				break;
				case "group":
				{
					if (!tmp)
					{
						this._group = global::haxe.lang.Runtime.toString(value);
						if (this.groupChanged != null)
						{
							this.groupChanged(this._group);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: group");
					}
				}
				break;
				case "endTime":
				{
					if (!tmp)
					{
						// endTime and startSession are non-nullable, so unlike the nullable fields
						// there is no null branch before conversion.
						this._endTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.endTimeChanged != null)
						{
							this.endTimeChanged(this._endTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
				}
				break;
				case "startSession":
				{
					if (!tmp)
					{
						this._startSession = global::haxe.lang.Runtime.toInt(value);
						if (this.startSessionChanged != null)
						{
							this.startSessionChanged(this._startSession);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: startSession");
					}
				}
				break;
				default:
				{
					// Unknown names are pushed back before returning false, so the stack is the
					// same as on entry.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _resourceType;
		protected int? _resourceAmount;
		protected int? _goldCost;
		protected double? _discount;
		protected string _group;
		protected double _endTime;
		protected int _startSession;
	}
}
