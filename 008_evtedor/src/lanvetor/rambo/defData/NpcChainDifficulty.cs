/*
 * Gathers the settings of one chain difficulty from a dynamic record. These are two optional lists
 * of info strings, a required restrictions list, three optional building and reward multipliers,
 * and four plain strings: healthBonusPoints, pointMilestones, streakMilestones and topRewards.
 * Optional values are taken only when hasField finds their key, while the restrictions list and
 * the four strings are always read. Lists are copied element by element into fresh arrays through
 * Runtime.toString. The multipliers become Nullable<double>, so an absent key stays
 * distinguishable from zero.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class NpcChainDifficulty
	{
		public    NpcChainDifficulty(object value)
		{
			// When advantagesInfos is absent, the field stays null rather than becoming an empty
			// array, so callers must handle both null and length zero.
			if (haxe.root.Reflect.hasField(value, "advantagesInfos"))
			{
				haxe.root.Array source = ((haxe.root.Array) (((haxe.root.Array) (Runtime.getField(value, "advantagesInfos", 900302781, true)) )) );
				int index = source.length;
				string[] items = new string[index];
				
				// For three entries, the post-decrement loop writes indices 2, 1 and 0 in that
				// order, so the result keeps the source order.
				while (((int) (index--) ) > 0) 
				{
					items[index] = Runtime.toString(source.__get(index));
				}
				
				this._advantagesInfos = items;
			}
			
			if (haxe.root.Reflect.hasField(value, "buildingDamageModifier"))
			{
				// The cast keeps a present 0.0 distinct from a missing key, which leaves the field
				// null.
				this._buildingDamageModifier = ((System.Nullable<double>) (Runtime.toDouble(Runtime.getField(value, "buildingDamageModifier", 1703151738, true))) );
			}
			
			if (haxe.root.Reflect.hasField(value, "buildingHealthModifier"))
			{
				this._buildingHealthModifier = ((System.Nullable<double>) (Runtime.toDouble(Runtime.getField(value, "buildingHealthModifier", 946673063, true))) );
			}
			
			// Same rule as advantagesInfos: an absent key leaves null, and a present empty list
			// gives a zero-length array.
			if (haxe.root.Reflect.hasField(value, "disadvantagesInfos"))
			{
				haxe.root.Array source = ((haxe.root.Array) (((haxe.root.Array) (Runtime.getField(value, "disadvantagesInfos", 357986863, true)) )) );
				int index = source.length;
				string[] items = new string[index];
				
				while (((int) (index--) ) > 0) 
				{
					items[index] = Runtime.toString(source.__get(index));
				}
				
				this._disadvantagesInfos = items;
			}
			
			// These two strings, and streakMilestones and topRewards below, are read without a
			// presence check and kept as text, with no parsing of their content here.
			this._healthBonusPoints = Runtime.toString(Runtime.getField(value, "healthBonusPoints", 1775463142, true));
			this._pointMilestones = Runtime.toString(Runtime.getField(value, "pointMilestones", 1276944243, true));
			if (haxe.root.Reflect.hasField(value, "resourceRewardMultiplier"))
			{
				this._resourceRewardMultiplier = ((System.Nullable<double>) (Runtime.toDouble(Runtime.getField(value, "resourceRewardMultiplier", 1768586430, true))) );
			}
			
			{
				// Unlike the two info lists, restrictions is read unconditionally. Once the
				// constructor finishes, this array is never null, and an empty source gives a
				// zero-length array.
				haxe.root.Array source = ((haxe.root.Array) (((haxe.root.Array) (Runtime.getField(value, "restrictions", 1109859047, true)) )) );
				int index = source.length;
				string[] items = new string[index];
				
				while (((int) (index--) ) > 0) 
				{
					items[index] = Runtime.toString(source.__get(index));
				}
				
				this._restrictions = items;
			}
			
			this._streakMilestones = Runtime.toString(Runtime.getField(value, "streakMilestones", 1831421217, true));
			this._topRewards = Runtime.toString(Runtime.getField(value, "topRewards", 395039759, true));
		}
		
		
		public     string topRewards
		{
			get{ return this._get_topRewards(); }
		}
		
		
		public     string streakMilestones
		{
			get{ return this._get_streakMilestones(); }
		}
		
		
		public     string[] restrictions
		{
			get{ return this._get_restrictions(); }
		}
		
		
		public     System.Nullable<double> resourceRewardMultiplier
		{
			get{ return this._get_resourceRewardMultiplier(); }
		}
		
		
		public     string pointMilestones
		{
			get{ return this._get_pointMilestones(); }
		}
		
		
		public     string healthBonusPoints
		{
			get{ return this._get_healthBonusPoints(); }
		}
		
		
		public     string[] disadvantagesInfos
		{
			get{ return this._get_disadvantagesInfos(); }
		}
		
		
		public     System.Nullable<double> buildingHealthModifier
		{
			get{ return this._get_buildingHealthModifier(); }
		}
		
		
		public     System.Nullable<double> buildingDamageModifier
		{
			get{ return this._get_buildingDamageModifier(); }
		}
		
		
		public     string[] advantagesInfos
		{
			get{ return this._get_advantagesInfos(); }
		}
		
		
		 /// <summary>
		 /// Null only when advantagesInfos was absent; the same holds for _disadvantagesInfos.
		 /// </summary>
		 protected   string[] _advantagesInfos;
		
		 protected   System.Nullable<double> _buildingDamageModifier;
		
		 protected   System.Nullable<double> _buildingHealthModifier;
		
		 protected   string[] _disadvantagesInfos;
		
		 protected   string _healthBonusPoints;
		
		 protected   string _pointMilestones;
		
		 /// <summary>
		 /// Null when the record lacked resourceRewardMultiplier.
		 /// </summary>
		 protected   System.Nullable<double> _resourceRewardMultiplier;
		
		 protected   string[] _restrictions;
		
		 protected   string _streakMilestones;
		
		 protected   string _topRewards;
		
		
		 protected   string[] _get_advantagesInfos()
		{
			return this._advantagesInfos;
		}
		
		
		 protected   System.Nullable<double> _get_buildingDamageModifier()
		{
			return this._buildingDamageModifier;
		}
		
		
		 protected   System.Nullable<double> _get_buildingHealthModifier()
		{
			return this._buildingHealthModifier;
		}
		
		
		 protected   string[] _get_disadvantagesInfos()
		{
			return this._disadvantagesInfos;
		}
		
		
		 protected   string _get_healthBonusPoints()
		{
			return this._healthBonusPoints;
		}
		
		
		 protected   string _get_pointMilestones()
		{
			return this._pointMilestones;
		}
		
		
		 protected   System.Nullable<double> _get_resourceRewardMultiplier()
		{
			return this._resourceRewardMultiplier;
		}
		
		
		 protected   string[] _get_restrictions()
		{
			return this._restrictions;
		}
		
		
		 protected   string _get_streakMilestones()
		{
			return this._streakMilestones;
		}
		
		
		 protected   string _get_topRewards()
		{
			return this._topRewards;
		}
		
	}
}
