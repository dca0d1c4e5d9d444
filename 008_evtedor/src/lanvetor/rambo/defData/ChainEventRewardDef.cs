/*
 * Extends RewardDef with an optional refill, optional points and an optional array of
 * AdditionalRewardDef. The base constructor reads the shared reward fields first, and this
 * constructor adds the three of its own. For changes, Dispatch gives the base class the first try.
 * It falls back to its own cases only when the base returns false with the stack restored. Each
 * local field accepts only a whole-value replacement, with a null value allowed. A Changed event
 * follows each successful update.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A reward of an npc-chain event or a daily reward chain: a RewardDef with a refill, points and
	/// additional rewards by tier.
	/// </summary>
	public class ChainEventRewardDef : global::lanvetor.rambo.defData.RewardDef
	{
		/// <summary>
		/// The base constructor runs first, so base fields are set before these three optional
		/// fields are read.
		/// </summary>
		public ChainEventRewardDef(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "refill"))
			{
				// refill is null when missing or null; otherwise it is converted with toInt.
				this._refill = ( (global::haxe.lang.Runtime.getField(value, "refill", 2145617846, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "refill", 2145617846, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "points"))
			{
				// points follows the same rule, so a null here means no value, not zero points.
				this._points = ( (global::haxe.lang.Runtime.getField(value, "points", 1999508003, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "points", 1999508003, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "additionalRewards"))
			{
				// Each raw element is turned into its own AdditionalRewardDef; when the field is
				// absent the array stays null.
				this._additionalRewards = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.AdditionalRewardDef>(global::haxe.lang.Runtime.getField(value, "additionalRewards", 328273917, true), (v) => new global::lanvetor.rambo.defData.AdditionalRewardDef(v));
			}
			
		}
		
		public event global::System.Action<int?> refillChanged;
		public int? refill { get { return this._get_refill(); } }
		protected int? _get_refill() { return this._refill; }
		
		public event global::System.Action<int?> pointsChanged;
		public int? points { get { return this._get_points(); } }
		protected int? _get_points() { return this._points; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.AdditionalRewardDef[]> additionalRewardsChanged;
		public global::lanvetor.rambo.defData.AdditionalRewardDef[] additionalRewards { get { return this._get_additionalRewards(); } }
		protected global::lanvetor.rambo.defData.AdditionalRewardDef[] _get_additionalRewards() { return this._additionalRewards; }
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// A change to a base field stops here, and none of the local events fire for it.
			if (base.Dispatch(path, value))
			{
				return true;
			}
			
			string field = path.Pop();
			// Any remaining name would address something inside a field, and none of the three
			// local fields allows that.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "refill":
				{
					if (!tmp)
					{
						this._refill = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.refillChanged != null)
						{
							this.refillChanged(this._refill);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: refill");
					}
				}
				break;
				case "points":
				{
					if (!tmp)
					{
						this._points = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.pointsChanged != null)
						{
							this.pointsChanged(this._points);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: points");
					}
				}
				break;
				case "additionalRewards":
				{
					if (!tmp)
					{
						// The whole array is rebuilt from the new value; a null value sets it to
						// null instead of to an empty array.
						this._additionalRewards = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.AdditionalRewardDef>(value, (v) => new global::lanvetor.rambo.defData.AdditionalRewardDef(v)) );
						if (this.additionalRewardsChanged != null)
						{
							this.additionalRewardsChanged(this._additionalRewards);
						}
					}
					else
					{
						// Single elements of the array cannot be changed in place; only the whole
						// array can be replaced.
						throw new global::System.Exception("Invalid change dispatch: additionalRewards");
					}
				}
				break;
				default:
				{
					// The name goes back on the stack so the caller sees the path unchanged.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int? _refill;
		protected int? _points;
		protected global::lanvetor.rambo.defData.AdditionalRewardDef[] _additionalRewards;
	}
}
