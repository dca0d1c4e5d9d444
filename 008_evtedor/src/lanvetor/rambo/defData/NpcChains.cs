/*
 * Builds the whole chain configuration from one dynamic record: six dictionaries keyed by the
 * record's own field names, plus one misc block. For each map, the constructor lists the object's
 * field names with Reflect.fields and walks them with a counting index. It then either builds a
 * definition object per value or, for the three two-level tables, repeats the walk on the inner
 * object and parses its field names into int keys with Std.parseInt. Each section runs in its own
 * block, so local names are reused without clashing, and the sections run in the order of the
 * fields below. A throw in any block, such as a duplicate key, aborts the constructor, so no
 * partly built instance is returned.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class NpcChains
	{
		public    NpcChains(object value)
		{
			{
				// Outer keys stay strings. Each value is itself an object whose field names are
				// numeric strings, and these become the int keys of the inner map.
				object raw = ((object) (Runtime.getField(value, "chains", 930008146, true)) );
				System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.NpcChainCell>> map = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.NpcChainCell>>();
				int index = 0;
				haxe.root.Array keys = haxe.root.Reflect.fields(raw);
				
				// The loop runs once per field name, so an object with no fields yields an empty
				// dictionary.
				while (index < keys.length) 
				{
					string key = ((string) (Runtime.toString(keys.__get(index))) );
					 ++ index;
					object innerRaw = ((object) (haxe.root.Reflect.field(raw, key)) );
					System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.NpcChainCell> inner = new System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.NpcChainCell>();
					int innerIndex = 0;
					haxe.root.Array innerKeys = haxe.root.Reflect.fields(innerRaw);
					
					// An inner object with no fields leaves an empty inner dictionary under its
					// outer key, rather than no entry.
					while (innerIndex < innerKeys.length) 
					{
						string innerKey = ((string) (Runtime.toString(innerKeys.__get(innerIndex))) );
						 ++ innerIndex;
						// Field names are parsed as integers, so two names that parse to the same
						// number, such as "1" and "01", collide and Dictionary.Add throws
						// ArgumentException. Each cell value goes to the NpcChainCell constructor.
						inner.Add(Runtime.toInt(haxe.root.Std.parseInt(innerKey)), new lanvetor.rambo.defData.NpcChainCell(haxe.root.Reflect.field(innerRaw, innerKey)));
					}
					
					// Outer keys are the object's own field names, used as they are, without
					// parsing.
					map.Add(key, inner);
				}
				
				this._chains = map;
			}
			{
				// events is a flat map: each field name becomes a key, and each value is parsed by
				// NpcChainEntity, so every event's optional parts follow that class's rules.
				object raw = ((object) (Runtime.getField(value, "events", 376065817, true)) );
				System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainEntity> map = new System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainEntity>();
				int index = 0;
				haxe.root.Array keys = haxe.root.Reflect.fields(raw);
				
				while (index < keys.length) 
				{
					string key = ((string) (Runtime.toString(keys.__get(index))) );
					 ++ index;
					map.Add(key, new lanvetor.rambo.defData.NpcChainEntity(haxe.root.Reflect.field(raw, key)));
				}
				
				this._events = map;
			}
			{
				object raw = ((object) (Runtime.getField(value, "healthBonusPointsTables", 2054775851, true)) );
				System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, int>> map = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, int>>();
				int index = 0;
				haxe.root.Array keys = haxe.root.Reflect.fields(raw);
				
				while (index < keys.length) 
				{
					string key = ((string) (Runtime.toString(keys.__get(index))) );
					 ++ index;
					object innerRaw = ((object) (haxe.root.Reflect.field(raw, key)) );
					System.Collections.Generic.Dictionary<int, int> inner = new System.Collections.Generic.Dictionary<int, int>();
					int innerIndex = 0;
					haxe.root.Array innerKeys = haxe.root.Reflect.fields(innerRaw);
					
					while (innerIndex < innerKeys.length) 
					{
						string innerKey = ((string) (Runtime.toString(innerKeys.__get(innerIndex))) );
						 ++ innerIndex;
						// Both keys and values are converted to int here. An inner object whose
						// field "3" holds 150 gives the table the entry 3 → 150.
						inner.Add(Runtime.toInt(haxe.root.Std.parseInt(innerKey)), Runtime.toInt(haxe.root.Reflect.field(innerRaw, innerKey)));
					}
					
					map.Add(key, inner);
				}
				
				this._healthBonusPointsTables = map;
			}
			// misc is a single nested record passed whole to NpcChains_misc rather than read as a
			// map.
			this._misc = new lanvetor.rambo.defData.NpcChains_misc(Runtime.getField(value, "misc", 1214010092, true));
			{
				// Each value is parsed by NpcChainRestrictionRecord, whose three lists may each be
				// null on their own.
				object raw = ((object) (Runtime.getField(value, "restrictions", 1109859047, true)) );
				System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainRestrictionRecord> map = new System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainRestrictionRecord>();
				int index = 0;
				haxe.root.Array keys = haxe.root.Reflect.fields(raw);
				
				while (index < keys.length) 
				{
					string key = ((string) (Runtime.toString(keys.__get(index))) );
					 ++ index;
					map.Add(key, new lanvetor.rambo.defData.NpcChainRestrictionRecord(haxe.root.Reflect.field(raw, key)));
				}
				
				this._restrictions = map;
			}
			{
				object raw = ((object) (Runtime.getField(value, "rewardTables", 1457561972, true)) );
				System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, string>> map = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, string>>();
				int index = 0;
				haxe.root.Array keys = haxe.root.Reflect.fields(raw);
				
				while (index < keys.length) 
				{
					string key = ((string) (Runtime.toString(keys.__get(index))) );
					 ++ index;
					object innerRaw = ((object) (haxe.root.Reflect.field(raw, key)) );
					System.Collections.Generic.Dictionary<int, string> inner = new System.Collections.Generic.Dictionary<int, string>();
					int innerIndex = 0;
					haxe.root.Array innerKeys = haxe.root.Reflect.fields(innerRaw);
					
					while (innerIndex < innerKeys.length) 
					{
						string innerKey = ((string) (Runtime.toString(innerKeys.__get(innerIndex))) );
						 ++ innerIndex;
						// Unlike healthBonusPointsTables, the inner values stay strings: an inner
						// field "2" holding "x" gives the entry 2 → "x".
						inner.Add(Runtime.toInt(haxe.root.Std.parseInt(innerKey)), Runtime.toString(haxe.root.Reflect.field(innerRaw, innerKey)));
					}
					
					map.Add(key, inner);
				}
				
				this._rewardTables = map;
			}
			{
				object raw = ((object) (Runtime.getField(value, "rewards", 733865508, true)) );
				System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ChainEventRewardDef> map = new System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ChainEventRewardDef>();
				int index = 0;
				haxe.root.Array keys = haxe.root.Reflect.fields(raw);
				
				while (index < keys.length) 
				{
					string key = ((string) (Runtime.toString(keys.__get(index))) );
					 ++ index;
					// Each rewards value goes to ChainEventRewardDef, keyed by its field name.
					map.Add(key, new lanvetor.rambo.defData.ChainEventRewardDef(haxe.root.Reflect.field(raw, key)));
				}
				
				this._rewards = map;
			}
		}
		
		
		/// <summary>
		/// Each property returns the stored dictionary itself, not a copy, so a caller that adds or
		/// removes entries changes what every other reader of this instance sees.
		/// </summary>
		public     System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ChainEventRewardDef> rewards
		{
			get{ return this._get_rewards(); }
		}
		
		
		public     System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, string>> rewardTables
		{
			get{ return this._get_rewardTables(); }
		}
		
		
		public     System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainRestrictionRecord> restrictions
		{
			get{ return this._get_restrictions(); }
		}
		
		
		public     lanvetor.rambo.defData.NpcChains_misc misc
		{
			get{ return this._get_misc(); }
		}
		
		
		public     System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, int>> healthBonusPointsTables
		{
			get{ return this._get_healthBonusPointsTables(); }
		}
		
		
		public     System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainEntity> events
		{
			get{ return this._get_events(); }
		}
		
		
		public     System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.NpcChainCell>> chains
		{
			get{ return this._get_chains(); }
		}
		
		
		 /// <summary>
		 /// Two-level map: the outer string key comes from chains, the inner int key is parsed from
		 /// the nested field name, and the value is the parsed cell.
		 /// </summary>
		 protected    System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.NpcChainCell>> _chains;
		
		 protected    System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainEntity> _events;
		
		 /// <summary>
		 /// Two-level table of int to int per string key, read from healthBonusPointsTables.
		 /// </summary>
		 protected    System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, int>> _healthBonusPointsTables;
		
		 protected    lanvetor.rambo.defData.NpcChains_misc _misc;
		
		 protected    System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainRestrictionRecord> _restrictions;
		
		 /// <summary>
		 /// Two-level table of int to string per string key, read from rewardTables.
		 /// </summary>
		 protected    System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, string>> _rewardTables;
		
		 protected    System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ChainEventRewardDef> _rewards;
		
		
		 protected    System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.NpcChainCell>> _get_chains()
		{
			return this._chains;
		}
		
		
		 protected    System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainEntity> _get_events()
		{
			return this._events;
		}
		
		
		 protected    System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, int>> _get_healthBonusPointsTables()
		{
			return this._healthBonusPointsTables;
		}
		
		
		 protected    lanvetor.rambo.defData.NpcChains_misc _get_misc()
		{
			return this._misc;
		}
		
		
		 protected    System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainRestrictionRecord> _get_restrictions()
		{
			return this._restrictions;
		}
		
		
		 protected    System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, string>> _get_rewardTables()
		{
			return this._rewardTables;
		}
		
		
		 protected    System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ChainEventRewardDef> _get_rewards()
		{
			return this._rewards;
		}
		
	}
}
