/*
 * Turns untyped config objects into read-only definitions for a daily gift feature and its tiers,
 * a daily reward chain, and an attack slow effect. Each constructor reads named fields from the
 * object it is given through the Haxe runtime field lookup. It converts them and stores the
 * results in protected fields, which public properties expose through protected _get_ methods.
 * Keyed maps are built by enumerating an object's field names: numeric names are parsed to int,
 * and each value becomes a nested definition or a string. All reading and conversion happens
 * during construction.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class DailyGiftDef : global::lanvetor.rambo.defData.ActivatedFeatureDef
	{
		public DailyGiftDef(object value) : base(value)
		{
			unchecked
			{
				// The base constructor has already run with the same object when this line
				// converts the raw accumulative field to bool.
				this._accumulative = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "accumulative", ((int) (903694933) ), true));
			}
		}
		
		
		protected bool _accumulative;
		
		public bool accumulative
		{
			get
			{
				return this._get_accumulative();
			}
		}
		
		
		protected bool _get_accumulative()
		{
			return this._accumulative;
		}
		
		
		/// <summary>
		/// Builds one DailyGiftTierDef for each element of value, which must be a Haxe Array; any
		/// other non-null type makes the cast throw. The array's runtime type is
		/// DailyGiftTierDef[], so through array covariance, storing any other
		/// ActivatedFeatureTierDef subtype into it later throws.
		/// </summary>
		protected override global::lanvetor.rambo.defData.ActivatedFeatureTierDef[] _init_tiers(object value)
		{
			unchecked
			{
				global::haxe.root.Array objs = ((global::haxe.root.Array) (value) );
				int index = objs.length;
				global::lanvetor.rambo.defData.DailyGiftTierDef[] tiers = new global::lanvetor.rambo.defData.DailyGiftTierDef[index];
				// The post-decrement fills slots from last to first. With a length of 3, the body
				// sees 2, 1 and 0, then the test 0 > 0 ends the loop. An empty array gives a
				// zero-length result.
				while (( index-- > 0 ))
				{
					tiers[index] = new global::lanvetor.rambo.defData.DailyGiftTierDef(objs.__get(index));
				}
				
				return tiers;
			}
		}
		
		
	}
}


namespace lanvetor.rambo.defData
{
	public class DailyGiftTierDef : global::lanvetor.rambo.defData.ActivatedFeatureTierDef
	{
		public DailyGiftTierDef(object value) : base(value)
		{
			unchecked
			{
				object temp = global::haxe.lang.Runtime.getField(value, "rewardByLevel", ((int) (710315134) ), true);
				{
					global::System.Collections.Generic.Dictionary<int, global::lanvetor.rambo.defData.CommonRewardDef> rewardByLevel = new global::System.Collections.Generic.Dictionary<int, global::lanvetor.rambo.defData.CommonRewardDef>();
					int index = 0;
					// Each field name of rewardByLevel is a level number written as text. The name
					// is parsed to get the int key, while the original text is used to fetch the
					// value.
					global::haxe.root.Array fields = global::haxe.root.Reflect.fields(temp);
					while (( index < fields.length ))
					{
						string key = global::haxe.lang.Runtime.toString(fields.__get(index));
						 ++index;
						// The raw value and the class name go to ChildClassFactory, and the result
						// is cast to CommonRewardDef; any other result type throws here.
						global::lanvetor.rambo.defData.CommonRewardDef val = ( (global::lanvetor.rambo.defData.CommonRewardDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.CommonRewardDef", global::haxe.root.Reflect.field(temp, key))) );
						// Add throws on a repeated key, so two names that parse to the same level,
						// such as "1" and "01", abort construction.
						rewardByLevel.Add(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key)), val);
					}
					
					this._rewardByLevel = rewardByLevel;
				}
			}
		}
		
		
		/// <summary>
		/// Maps level to reward. The property returns this same instance, so a caller's changes are
		/// seen by every other reader.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<int, global::lanvetor.rambo.defData.CommonRewardDef> _rewardByLevel;
		
		public global::System.Collections.Generic.Dictionary<int, global::lanvetor.rambo.defData.CommonRewardDef> rewardByLevel
		{
			get
			{
				return this._get_rewardByLevel();
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary<int, global::lanvetor.rambo.defData.CommonRewardDef> _get_rewardByLevel()
		{
			return this._rewardByLevel;
		}
		
		
	}
}


namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Holds two maps built from one object: an int-keyed table of strings and a string-keyed set
	/// of chain reward definitions.
	/// </summary>
	public class DailyRewardsChain
	{
		public DailyRewardsChain(object value)
		{
			unchecked
			{
				object temp = global::haxe.lang.Runtime.getField(value, "rewardTable", ((int) (420624927) ), true);
				{
					global::System.Collections.Generic.Dictionary<int, string> rewardTable = new global::System.Collections.Generic.Dictionary<int, string>();
					int index = 0;
					global::haxe.root.Array fields = global::haxe.root.Reflect.fields(temp);
					while (( index < fields.length ))
					{
						string key = global::haxe.lang.Runtime.toString(fields.__get(index));
						 ++index;
						string val = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(temp, key));
						// Keys are parsed the same way as the tier levels, so duplicate parsed
						// keys make Add throw here too.
						rewardTable.Add(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key)), val);
					}
					
					this._rewardTable = rewardTable;
				}
				
				// Unlike rewardTable, rewards keeps each field name as its key without parsing it.
				// Each value is wrapped in a ChainEventRewardDef directly rather than through the
				// factory.
				object rewardsData = global::haxe.lang.Runtime.getField(value, "rewards", ((int) (733865508) ), true);
				{
					global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChainEventRewardDef> rewards = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChainEventRewardDef>();
					int rewardIndex = 0;
					global::haxe.root.Array rewardFields = global::haxe.root.Reflect.fields(rewardsData);
					while (( rewardIndex < rewardFields.length ))
					{
						string rewardKey = global::haxe.lang.Runtime.toString(rewardFields.__get(rewardIndex));
						 ++rewardIndex;
						global::lanvetor.rambo.defData.ChainEventRewardDef reward = new global::lanvetor.rambo.defData.ChainEventRewardDef(global::haxe.root.Reflect.field(rewardsData, rewardKey));
						rewards.Add(rewardKey, reward);
					}
					
					this._rewards = rewards;
				}
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary<int, string> _rewardTable;
		
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChainEventRewardDef> _rewards;
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChainEventRewardDef> rewards
		{
			get
			{
				unchecked
				{
					return this._get_rewards();
				}
				
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary<int, string> rewardTable
		{
			get
			{
				unchecked
				{
					return this._get_rewardTable();
				}
				
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary<int, string> _get_rewardTable()
		{
			return this._rewardTable;
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChainEventRewardDef> _get_rewards()
		{
			return this._rewards;
		}
		
		
	}
}


namespace lanvetor.rambo.defData
{
	public class DamageAttackSlowDef
	{
		public DamageAttackSlowDef(object value)
		{
			unchecked
			{
				// chance and percent are stored as doubles with no range check.
				this._chance = global::haxe.lang.Runtime.getField_f(value, "chance", ((int) (930254324) ), true);
				// duration arrives as a floating value, and the cast truncates toward zero, so 2.9
				// becomes 2 and -1.5 becomes -1.
				this._duration = ((int) (global::haxe.lang.Runtime.getField_f(value, "duration", ((int) (344854356) ), true)) );
				this._percent = global::haxe.lang.Runtime.getField_f(value, "percent", ((int) (2027596485) ), true);
				// stackable goes through the same bool conversion used for accumulative.
				this._stackable = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "stackable", ((int) (1619859682) ), true));
			}
		}
		
		
		protected double _chance;
		
		protected int _duration;
		
		protected double _percent;
		
		protected bool _stackable;
		
		public bool stackable
		{
			get
			{
				return this._get_stackable();
			}
		}
		
		
		public double percent
		{
			get
			{
				return this._get_percent();
			}
		}
		
		
		public int duration
		{
			get
			{
				return this._get_duration();
			}
		}
		
		
		public double chance
		{
			get
			{
				return this._get_chance();
			}
		}
		
		
		protected double _get_chance()
		{
			return this._chance;
		}
		
		
		protected int _get_duration()
		{
			return this._duration;
		}
		
		
		protected double _get_percent()
		{
			return this._percent;
		}
		
		
		protected bool _get_stackable()
		{
			return this._stackable;
		}
		
		
	}
}
