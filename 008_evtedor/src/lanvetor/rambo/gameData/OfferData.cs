/*
 * Describes one offer built from a dynamic object in which every field is optional, so an absent
 * key keeps its default: null for the strings, rewards, profit and startSession, and 0 for
 * endTime. Dispatch applies later changes by popping a field name off the path. Scalar fields
 * accept only a leaf change and throw on a deeper path, while rewards is the one nested field and
 * hands the remaining path to its own Dispatch. Each leaf store is followed by that field's event.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// An offer shown to the player: its slot, tier, rewards and end time.
	/// </summary>
	public class OfferData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public OfferData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "type"))
			{
				this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "tier"))
			{
				this._tier = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "tier", 1291633954, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "offerSlot"))
			{
				this._offerSlot = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "offerSlot", 255585722, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "endTime"))
			{
				this._endTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rewards"))
			{
				// The constructor wraps whatever the rewards key holds in an OfferRewardDef,
				// whereas Dispatch turns a null value into a null reference.
				this._rewards = new global::lanvetor.rambo.defData.OfferRewardDef(global::haxe.lang.Runtime.getField(value, "rewards", 733865508, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "profit"))
			{
				// profit and startSession are nullable, so a present key holding null gives null,
				// not 0.
				this._profit = ( (global::haxe.lang.Runtime.getField(value, "profit", 894630852, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "profit", 894630852, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "startSession"))
			{
				this._startSession = ( (global::haxe.lang.Runtime.getField(value, "startSession", 88341268, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "startSession", 88341268, true))) );
			}
			
		}
		
		public event global::System.Action<string> typeChanged;
		public string type { get { return this._get_type(); } }
		protected string _get_type() { return this._type; }
		
		public event global::System.Action<string> tierChanged;
		public string tier { get { return this._get_tier(); } }
		protected string _get_tier() { return this._tier; }
		
		public event global::System.Action<string> offerSlotChanged;
		public string offerSlot { get { return this._get_offerSlot(); } }
		protected string _get_offerSlot() { return this._offerSlot; }
		
		public event global::System.Action<double> endTimeChanged;
		public double endTime { get { return this._get_endTime(); } }
		protected double _get_endTime() { return this._endTime; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.OfferRewardDef> rewardsChanged;
		public global::lanvetor.rambo.defData.OfferRewardDef rewards { get { return this._get_rewards(); } }
		protected global::lanvetor.rambo.defData.OfferRewardDef _get_rewards() { return this._rewards; }
		
		public event global::System.Action<double?> profitChanged;
		public double? profit { get { return this._get_profit(); } }
		protected double? _get_profit() { return this._profit; }
		
		public event global::System.Action<int?> startSessionChanged;
		public int? startSession { get { return this._get_startSession(); } }
		protected int? _get_startSession() { return this._startSession; }
		
		/// <summary>
		/// The top of the stack is the outermost field name. For example, a stack with rewards
		/// above one more segment pops rewards, sees a remaining count of 1, and forwards that
		/// segment and the value to the current rewards object.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "type":
				{
					if (!tmp)
					{
						this._type = global::haxe.lang.Runtime.toString(value);
						if (this.typeChanged != null)
						{
							this.typeChanged(this._type);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: type");
					}
				}
				break;
				case "tier":
				{
					if (!tmp)
					{
						this._tier = global::haxe.lang.Runtime.toString(value);
						if (this.tierChanged != null)
						{
							this.tierChanged(this._tier);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: tier");
					}
				}
				break;
				case "offerSlot":
				{
					if (!tmp)
					{
						this._offerSlot = global::haxe.lang.Runtime.toString(value);
						if (this.offerSlotChanged != null)
						{
							this.offerSlotChanged(this._offerSlot);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: offerSlot");
					}
				}
				break;
				case "endTime":
				{
					if (!tmp)
					{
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
				case "rewards":
				{
					if (!tmp)
					{
						// Replacing rewards swaps in a fresh OfferRewardDef. Handlers attached to
						// the previous object's events stay with that old object and see none of
						// the later changes.
						this._rewards = ( (value == default(object)) ? null : new global::lanvetor.rambo.defData.OfferRewardDef(value) );
						if (this.rewardsChanged != null)
						{
							this.rewardsChanged(this._rewards);
						}
					}
					else
					{
						// The forward goes through the rewards property, so it needs a non-null
						// rewards object. rewardsChanged is not raised for changes inside it. The
						// nested Dispatch's bool result is not passed on, so this case returns
						// true.
						this.rewards.Dispatch(path, value);
					}
				}
				break;
				case "profit":
				{
					if (!tmp)
					{
						this._profit = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.profitChanged != null)
						{
							this.profitChanged(this._profit);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: profit");
					}
				}
				break;
				case "startSession":
				{
					if (!tmp)
					{
						this._startSession = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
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
					// An unrecognised name is put back, so the caller gets its stack unchanged
					// along with false.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// The backing fields are protected; writing them directly, as a subclass could, raises no
		/// change event.
		/// </summary>
		protected string _type;
		protected string _tier;
		protected string _offerSlot;
		protected double _endTime;
		protected global::lanvetor.rambo.defData.OfferRewardDef _rewards;
		protected double? _profit;
		protected int? _startSession;
	}
}
