  /*
   * Builds one chain stage from a loosely typed config object read through the Haxe runtime. It
   * reads a required chain string, a required map of difficulty entries keyed by field name, and
   * an optional nightmare chest and nightmare-level map. Each nested entry is handed to its own
   * def constructor. The getters return the stored dictionaries themselves, so every caller shares
   * one instance of each.
   */
  using System;
using System.Collections.Generic;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class NpcChainStage {
		protected string _chain;
		
		/// <summary>
		/// Keyed by each field name of the raw difficulties object; each value wraps that field's
		/// value in an NpcChainDifficulty.
		/// </summary>
		protected System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainDifficulty> _difficulties;
		
		/// <summary>
		/// Stays null when the source has no nightmareChest field.
		/// </summary>
		protected string _nightmareChest;
		
		/// <summary>
		/// Stays null, not empty, when the source has no nightmareLevels field, so readers must
		/// check before use.
		/// </summary>
		protected System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.NpcChainNightmareLevel> _nightmareLevels;
		
		
		public NpcChainStage(object value ) {
			this._chain = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chain", 1169396993, true));
			object difficultiesObject = global::haxe.lang.Runtime.getField(value, "difficulties", 39765849, true);
			this._difficulties = new global::System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainDifficulty>();
			{
				int index = 0;
				// Each field name of difficulties becomes a key; a difficulties object with no
				// fields leaves the dictionary empty rather than null.
				global::haxe.root.Array keys = global::haxe.root.Reflect.fields(difficultiesObject);
				while (index < keys.length) {
					string key = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					this._difficulties.Add(key, new lanvetor.rambo.defData.NpcChainDifficulty(global::haxe.root.Reflect.field(difficultiesObject, key)));
				}
			}
			// Only present optional fields are read; an absent one leaves its backing field at its
			// default.
			if (global::haxe.root.Reflect.hasField(value, "nightmareChest")) {
				this._nightmareChest = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "nightmareChest", 1861331042, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "nightmareLevels")) {
				object levelsObject = global::haxe.lang.Runtime.getField(value, "nightmareLevels", 246819246, true);
				this._nightmareLevels = new global::System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.NpcChainNightmareLevel>();
				{
					int levelIndex = 0;
					global::haxe.root.Array levelKeys = global::haxe.root.Reflect.fields(levelsObject);
					while (levelIndex < levelKeys.length) {
						string key1 = global::haxe.lang.Runtime.toString(levelKeys.__get(levelIndex));
						levelIndex++;
						// Field names are parsed to integers, so a key "3" is stored under 3; Add
						// throws if two names parse to the same number, such as "3" and "03".
						this._nightmareLevels.Add(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key1)), new lanvetor.rambo.defData.NpcChainNightmareLevel(global::haxe.root.Reflect.field(levelsObject, key1)));
					}
				}
			}
			
		}
		
		
		public System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.NpcChainNightmareLevel> nightmareLevels {
			get { return this._get_nightmareLevels(); }
		}
		
		
		public string nightmareChest {
			get { return this._get_nightmareChest(); }
		}
		
		
		public System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainDifficulty> difficulties {
			get { return this._get_difficulties(); }
		}
		
		
		public string chain {
			get { return this._get_chain(); }
		}
		
		
		protected string _get_chain() {
			return this._chain;
		}
		
		
		protected System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcChainDifficulty> _get_difficulties() {
			return this._difficulties;
		}
		
		
		protected string _get_nightmareChest() {
			return this._nightmareChest;
		}
		
		
		protected System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.NpcChainNightmareLevel> _get_nightmareLevels() {
			return this._nightmareLevels;
		}
		
		
	}
}
