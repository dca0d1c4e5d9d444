/*
 * Models a single hero of the player and applies incoming changes to it. The constructor reads
 * heroId, defId and level without presence checks, then copies each optional field that the source
 * has. Nested values become SlotSkillItem, SlotAbilityItem and HeroRentData objects and arrays.
 * Dispatch takes a stack of field names and replaces a field when its name is the last on the
 * path. It forwards deeper paths for abilitySlots and rent to those objects and throws for deeper
 * paths on any other field. Each replacement raises that field's Changed event with the stored
 * value, and construction raises none.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// One hero of the player.
	/// </summary>
	public class Hero : global::lanvetor.rambo.gameData.IDispatcher
	{
		public Hero(object value)
		{
			// heroId and level are read with getField_f and cast to int, which drops any
			// fractional part toward zero: 7.9 becomes 7 and -1.5 becomes -1.
			this._heroId = ((int) (global::haxe.lang.Runtime.getField_f(value, "heroId", 138734197, true)) );
			// defId is read with no presence check, like heroId and level. Every field after this
			// point is optional and skipped when absent.
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			this._level = ((int) (global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
			if (global::haxe.root.Reflect.hasField(value, "exp"))
			{
				// exp and fusionCounter are plain ints. When missing they stay 0, and a present
				// value is converted with toInt without a null branch.
				this._exp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", 5049501, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "fusionCounter"))
			{
				this._fusionCounter = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "fusionCounter", 245947224, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "expertiseLevel"))
			{
				// Nullable numbers such as expertiseLevel stay null both when the field is missing
				// and when it is present but null; only non-null values reach toInt.
				this._expertiseLevel = ( (global::haxe.lang.Runtime.getField(value, "expertiseLevel", 1578832691, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "expertiseLevel", 1578832691, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "expertisePoints"))
			{
				this._expertisePoints = ( (global::haxe.lang.Runtime.getField(value, "expertisePoints", 1282674068, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "expertisePoints", 1282674068, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "mapItemId"))
			{
				this._mapItemId = ( (global::haxe.lang.Runtime.getField(value, "mapItemId", 1810434954, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "mapItemId", 1810434954, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "mapId"))
			{
				this._mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "mapId", 52439447, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "npcChainId"))
			{
				this._npcChainId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "npcChainId", 519344987, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "deathEndTime"))
			{
				this._deathEndTime = ( (global::haxe.lang.Runtime.getField(value, "deathEndTime", 823340212, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "deathEndTime", 823340212, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "locked"))
			{
				// locked and isNew are nullable bools, so null, false and true remain three
				// separate states. A missing field leaves null, not false.
				this._locked = ( (global::haxe.lang.Runtime.getField(value, "locked", 1506215178, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "locked", 1506215178, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "isNew"))
			{
				this._isNew = ( (global::haxe.lang.Runtime.getField(value, "isNew", 1095891606, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isNew", 1095891606, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "label"))
			{
				this._label = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "label", 1873743348, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rareSkillId"))
			{
				this._rareSkillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "rareSkillId", 1075329738, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "notAppliedRareSkill"))
			{
				this._notAppliedRareSkill = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "notAppliedRareSkill", 2004517701, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "notAppliedSlotSkill"))
			{
				// notAppliedSlotSkill is built as a single SlotSkillItem from the nested value.
				// Unlike rent, Dispatch later rejects deeper paths for it.
				this._notAppliedSlotSkill = new global::lanvetor.rambo.defData.SlotSkillItem(global::haxe.lang.Runtime.getField(value, "notAppliedSlotSkill", 1110497513, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rareSkillChangeNumber"))
			{
				this._rareSkillChangeNumber = ( (global::haxe.lang.Runtime.getField(value, "rareSkillChangeNumber", 472367112, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "rareSkillChangeNumber", 472367112, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "skillSlotChangeNumber"))
			{
				this._skillSlotChangeNumber = ( (global::haxe.lang.Runtime.getField(value, "skillSlotChangeNumber", 1934742312, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "skillSlotChangeNumber", 1934742312, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "skillSlots"))
			{
				// skillSlots turns every element of the source array into a new SlotSkillItem
				// through DataConvert.array.
				this._skillSlots = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.SlotSkillItem>(global::haxe.lang.Runtime.getField(value, "skillSlots", 1302228324, true), (v) => new global::lanvetor.rambo.defData.SlotSkillItem(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "abilitySlots"))
			{
				// abilitySlots keys arrive as strings and are parsed to int with Std.parseInt, so
				// the key "3" becomes slot 3. Each value becomes a new SlotAbilityItem.
				this._abilitySlots = new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.SlotAbilityItem, global::lanvetor.rambo.gameData.SlotAbilityItem>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => new global::lanvetor.rambo.gameData.SlotAbilityItem(v), global::haxe.lang.Runtime.getField(value, "abilitySlots", 1537484459, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rent"))
			{
				// rent becomes a HeroRentData built from the nested value, and forwarded paths
				// later update it in place.
				this._rent = new global::lanvetor.rambo.gameData.HeroRentData(global::haxe.lang.Runtime.getField(value, "rent", 1269257913, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "activeAbilityBonusesIds"))
			{
				// activeAbilityBonusesIds converts each element with toString into a string array.
				this._activeAbilityBonusesIds = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "activeAbilityBonusesIds", 771953423, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
		}
		
		/// <summary>
		/// Each event and property pair below exposes one field read-only. Handlers are invoked
		/// after the field is stored, so the argument and the property always match.
		/// </summary>
		public event global::System.Action<int> heroIdChanged;
		public int heroId { get { return this._get_heroId(); } }
		protected int _get_heroId() { return this._heroId; }
		
		public event global::System.Action<string> defIdChanged;
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public event global::System.Action<int> levelChanged;
		public int level { get { return this._get_level(); } }
		protected int _get_level() { return this._level; }
		
		public event global::System.Action<int> expChanged;
		public int exp { get { return this._get_exp(); } }
		protected int _get_exp() { return this._exp; }
		
		public event global::System.Action<int> fusionCounterChanged;
		public int fusionCounter { get { return this._get_fusionCounter(); } }
		protected int _get_fusionCounter() { return this._fusionCounter; }
		
		public event global::System.Action<int?> expertiseLevelChanged;
		public int? expertiseLevel { get { return this._get_expertiseLevel(); } }
		protected int? _get_expertiseLevel() { return this._expertiseLevel; }
		
		public event global::System.Action<int?> expertisePointsChanged;
		public int? expertisePoints { get { return this._get_expertisePoints(); } }
		protected int? _get_expertisePoints() { return this._expertisePoints; }
		
		public event global::System.Action<int?> mapItemIdChanged;
		public int? mapItemId { get { return this._get_mapItemId(); } }
		protected int? _get_mapItemId() { return this._mapItemId; }
		
		public event global::System.Action<string> mapIdChanged;
		public string mapId { get { return this._get_mapId(); } }
		protected string _get_mapId() { return this._mapId; }
		
		public event global::System.Action<string> npcChainIdChanged;
		public string npcChainId { get { return this._get_npcChainId(); } }
		protected string _get_npcChainId() { return this._npcChainId; }
		
		public event global::System.Action<double?> deathEndTimeChanged;
		public double? deathEndTime { get { return this._get_deathEndTime(); } }
		protected double? _get_deathEndTime() { return this._deathEndTime; }
		
		public event global::System.Action<bool?> lockedChanged;
		public bool? locked { get { return this._get_locked(); } }
		protected bool? _get_locked() { return this._locked; }
		
		public event global::System.Action<bool?> isNewChanged;
		public bool? isNew { get { return this._get_isNew(); } }
		protected bool? _get_isNew() { return this._isNew; }
		
		public event global::System.Action<string> labelChanged;
		public string label { get { return this._get_label(); } }
		protected string _get_label() { return this._label; }
		
		public event global::System.Action<string> rareSkillIdChanged;
		public string rareSkillId { get { return this._get_rareSkillId(); } }
		protected string _get_rareSkillId() { return this._rareSkillId; }
		
		public event global::System.Action<string> notAppliedRareSkillChanged;
		public string notAppliedRareSkill { get { return this._get_notAppliedRareSkill(); } }
		protected string _get_notAppliedRareSkill() { return this._notAppliedRareSkill; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.SlotSkillItem> notAppliedSlotSkillChanged;
		public global::lanvetor.rambo.defData.SlotSkillItem notAppliedSlotSkill { get { return this._get_notAppliedSlotSkill(); } }
		protected global::lanvetor.rambo.defData.SlotSkillItem _get_notAppliedSlotSkill() { return this._notAppliedSlotSkill; }
		
		public event global::System.Action<int?> rareSkillChangeNumberChanged;
		public int? rareSkillChangeNumber { get { return this._get_rareSkillChangeNumber(); } }
		protected int? _get_rareSkillChangeNumber() { return this._rareSkillChangeNumber; }
		
		public event global::System.Action<int?> skillSlotChangeNumberChanged;
		public int? skillSlotChangeNumber { get { return this._get_skillSlotChangeNumber(); } }
		protected int? _get_skillSlotChangeNumber() { return this._skillSlotChangeNumber; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.SlotSkillItem[]> skillSlotsChanged;
		public global::lanvetor.rambo.defData.SlotSkillItem[] skillSlots { get { return this._get_skillSlots(); } }
		protected global::lanvetor.rambo.defData.SlotSkillItem[] _get_skillSlots() { return this._skillSlots; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.SlotAbilityItem, global::lanvetor.rambo.gameData.SlotAbilityItem>> abilitySlotsChanged;
		public global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.SlotAbilityItem, global::lanvetor.rambo.gameData.SlotAbilityItem> abilitySlots { get { return this._get_abilitySlots(); } }
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.SlotAbilityItem, global::lanvetor.rambo.gameData.SlotAbilityItem> _get_abilitySlots() { return this._abilitySlots; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.HeroRentData> rentChanged;
		public global::lanvetor.rambo.gameData.HeroRentData rent { get { return this._get_rent(); } }
		protected global::lanvetor.rambo.gameData.HeroRentData _get_rent() { return this._rent; }
		
		public event global::System.Action<string[]> activeAbilityBonusesIdsChanged;
		public string[] activeAbilityBonusesIds { get { return this._get_activeAbilityBonusesIds(); } }
		protected string[] _get_activeAbilityBonusesIds() { return this._activeAbilityBonusesIds; }
		
		/// <summary>
		/// Returns true when the popped name is a known field, which leaves it consumed; unknown
		/// names are restored and false is returned. Example: with "exp" alone on the stack and a
		/// value of 1200, _exp becomes 1200 and expChanged(1200) runs. With "rent" on top and more
		/// names beneath, the rest of the path goes to rent.Dispatch.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// tmp marks a path that continues below the popped name, meaning the change targets
			// something inside that field instead of the field itself.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "heroId":
				{
					if (!tmp)
					{
						// heroId is a plain int, so the value goes through toInt with no null
						// branch. heroIdChanged fires even when the id is unchanged, because no
						// comparison is made.
						this._heroId = global::haxe.lang.Runtime.toInt(value);
						if (this.heroIdChanged != null)
						{
							this.heroIdChanged(this._heroId);
						}
					}
					else
					{
						// A deeper path on a scalar is rejected with an exception, and the popped
						// name is not pushed back before the exception propagates.
						throw new global::System.Exception("Invalid change dispatch: heroId");
					}
				}
				break;
				case "defId":
				{
					if (!tmp)
					{
						this._defId = global::haxe.lang.Runtime.toString(value);
						if (this.defIdChanged != null)
						{
							this.defIdChanged(this._defId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
				}
				break;
				case "level":
				{
					if (!tmp)
					{
						// This follows the same plain-int rule as heroId: every call replaces the
						// value and raises levelChanged.
						this._level = global::haxe.lang.Runtime.toInt(value);
						if (this.levelChanged != null)
						{
							this.levelChanged(this._level);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: level");
					}
				}
				break;
				case "exp":
				{
					if (!tmp)
					{
						// exp is stored as converted, with no check against level or any range, so
						// negative numbers are kept too.
						this._exp = global::haxe.lang.Runtime.toInt(value);
						if (this.expChanged != null)
						{
							this.expChanged(this._exp);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: exp");
					}
				}
				break;
				case "fusionCounter":
				{
					if (!tmp)
					{
						// fusionCounter is also a plain int; a null value gets no special case and
						// is handed to toInt.
						this._fusionCounter = global::haxe.lang.Runtime.toInt(value);
						if (this.fusionCounterChanged != null)
						{
							this.fusionCounterChanged(this._fusionCounter);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: fusionCounter");
					}
				}
				break;
				case "expertiseLevel":
				{
					if (!tmp)
					{
						// A null value clears expertiseLevel to null; a non-null value is
						// converted with toInt.
						this._expertiseLevel = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.expertiseLevelChanged != null)
						{
							this.expertiseLevelChanged(this._expertiseLevel);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: expertiseLevel");
					}
				}
				break;
				case "expertisePoints":
				{
					if (!tmp)
					{
						// expertisePoints clears to null on a null value, so listeners must accept
						// null as well as numbers.
						this._expertisePoints = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.expertisePointsChanged != null)
						{
							this.expertisePointsChanged(this._expertisePoints);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: expertisePoints");
					}
				}
				break;
				case "mapItemId":
				{
					if (!tmp)
					{
						// mapItemId is cleared to null or converted to int in the same way as the
						// expertise fields.
						this._mapItemId = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.mapItemIdChanged != null)
						{
							this.mapItemIdChanged(this._mapItemId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: mapItemId");
					}
				}
				break;
				case "mapId":
				{
					if (!tmp)
					{
						// String fields such as mapId take whatever toString returns for the
						// value, with no separate null branch.
						this._mapId = global::haxe.lang.Runtime.toString(value);
						if (this.mapIdChanged != null)
						{
							this.mapIdChanged(this._mapId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: mapId");
					}
				}
				break;
				case "npcChainId":
				{
					if (!tmp)
					{
						// npcChainId is replaced as a single string, and deeper paths into it
						// throw.
						this._npcChainId = global::haxe.lang.Runtime.toString(value);
						if (this.npcChainIdChanged != null)
						{
							this.npcChainIdChanged(this._npcChainId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: npcChainId");
					}
				}
				break;
				case "deathEndTime":
				{
					if (!tmp)
					{
						this._deathEndTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.deathEndTimeChanged != null)
						{
							this.deathEndTimeChanged(this._deathEndTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: deathEndTime");
					}
				}
				break;
				case "locked":
				{
					if (!tmp)
					{
						// A null value resets locked to null; any other value goes through toBool.
						this._locked = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.lockedChanged != null)
						{
							this.lockedChanged(this._locked);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: locked");
					}
				}
				break;
				case "isNew":
				{
					if (!tmp)
					{
						// isNew follows the same three-state rule as locked.
						this._isNew = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.isNewChanged != null)
						{
							this.isNewChanged(this._isNew);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: isNew");
					}
				}
				break;
				case "label":
				{
					if (!tmp)
					{
						// label is stored through toString and raises labelChanged even when the
						// text is the same.
						this._label = global::haxe.lang.Runtime.toString(value);
						if (this.labelChanged != null)
						{
							this.labelChanged(this._label);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: label");
					}
				}
				break;
				case "rareSkillId":
				{
					if (!tmp)
					{
						// rareSkillId and notAppliedRareSkill are separate strings, and changing
						// one never touches the other.
						this._rareSkillId = global::haxe.lang.Runtime.toString(value);
						if (this.rareSkillIdChanged != null)
						{
							this.rareSkillIdChanged(this._rareSkillId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: rareSkillId");
					}
				}
				break;
				case "notAppliedRareSkill":
				{
					if (!tmp)
					{
						this._notAppliedRareSkill = global::haxe.lang.Runtime.toString(value);
						if (this.notAppliedRareSkillChanged != null)
						{
							this.notAppliedRareSkillChanged(this._notAppliedRareSkill);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: notAppliedRareSkill");
					}
				}
				break;
				case "notAppliedSlotSkill":
				{
					if (!tmp)
					{
						// A null value clears the pending slot skill; otherwise a fresh
						// SlotSkillItem replaces the previous one.
						this._notAppliedSlotSkill = ( (value == default(object)) ? null : new global::lanvetor.rambo.defData.SlotSkillItem(value) );
						if (this.notAppliedSlotSkillChanged != null)
						{
							this.notAppliedSlotSkillChanged(this._notAppliedSlotSkill);
						}
					}
					else
					{
						// Although notAppliedSlotSkill is an object, it cannot be updated in place
						// here; only the whole value can be replaced.
						throw new global::System.Exception("Invalid change dispatch: notAppliedSlotSkill");
					}
				}
				break;
				case "rareSkillChangeNumber":
				{
					if (!tmp)
					{
						// rareSkillChangeNumber is a nullable int, cleared on null and otherwise
						// converted with toInt.
						this._rareSkillChangeNumber = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.rareSkillChangeNumberChanged != null)
						{
							this.rareSkillChangeNumberChanged(this._rareSkillChangeNumber);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: rareSkillChangeNumber");
					}
				}
				break;
				case "skillSlotChangeNumber":
				{
					if (!tmp)
					{
						// skillSlotChangeNumber is also nullable and is cleared on null.
						this._skillSlotChangeNumber = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.skillSlotChangeNumberChanged != null)
						{
							this.skillSlotChangeNumberChanged(this._skillSlotChangeNumber);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: skillSlotChangeNumber");
					}
				}
				break;
				case "skillSlots":
				{
					if (!tmp)
					{
						// The whole skillSlots array is rebuilt from the value, so a change to one
						// slot must resend the entire array. A null value clears it.
						this._skillSlots = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.SlotSkillItem>(value, (v) => new global::lanvetor.rambo.defData.SlotSkillItem(v)) );
						if (this.skillSlotsChanged != null)
						{
							this.skillSlotsChanged(this._skillSlots);
						}
					}
					else
					{
						// Index paths into skillSlots are rejected because the array cannot
						// forward changes.
						throw new global::System.Exception("Invalid change dispatch: skillSlots");
					}
				}
				break;
				case "abilitySlots":
				{
					if (!tmp)
					{
						// A whole-table change builds a new DispatchingDictionary with the same
						// key parser and value builder as the constructor, replacing the old
						// instance and its entries.
						this._abilitySlots = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.SlotAbilityItem, global::lanvetor.rambo.gameData.SlotAbilityItem>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => new global::lanvetor.rambo.gameData.SlotAbilityItem(v), value) );
						if (this.abilitySlotsChanged != null)
						{
							this.abilitySlotsChanged(this._abilitySlots);
						}
					}
					else
					{
						// Per-slot changes go to the existing dictionary and raise no
						// abilitySlotsChanged. _abilitySlots must be non-null here, which depends
						// on the source having had abilitySlots or a whole-table change having set
						// it. This method returns true whatever the inner Dispatch reports.
						this.abilitySlots.Dispatch(path, value);
					}
				}
				break;
				case "rent":
				{
					if (!tmp)
					{
						// A null value drops the rent data. Any other value builds a new
						// HeroRentData, replacing the old instance, so anyone holding the old
						// reference keeps the previous object.
						this._rent = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.HeroRentData(value) );
						if (this.rentChanged != null)
						{
							this.rentChanged(this._rent);
						}
					}
					else
					{
						// Deeper paths update the current HeroRentData in place. rent must be
						// non-null here, and rentChanged is not raised.
						this.rent.Dispatch(path, value);
					}
				}
				break;
				case "activeAbilityBonusesIds":
				{
					if (!tmp)
					{
						// A null value clears the id list; otherwise every element is converted
						// with toString into a new array.
						this._activeAbilityBonusesIds = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<string>(value, (v) => global::haxe.lang.Runtime.toString(v)) );
						if (this.activeAbilityBonusesIdsChanged != null)
						{
							this.activeAbilityBonusesIdsChanged(this._activeAbilityBonusesIds);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: activeAbilityBonusesIds");
					}
				}
				break;
				default:
				{
					// The name is pushed back so the stack returns to its state before the call,
					// which lets the caller route the path elsewhere.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// exp and fusionCounter default to 0 when the source lacks them, while the nullable and
		/// reference fields default to null.
		/// </summary>
		protected int _heroId;
		protected string _defId;
		protected int _level;
		protected int _exp;
		protected int _fusionCounter;
		protected int? _expertiseLevel;
		protected int? _expertisePoints;
		protected int? _mapItemId;
		protected string _mapId;
		protected string _npcChainId;
		protected double? _deathEndTime;
		protected bool? _locked;
		protected bool? _isNew;
		protected string _label;
		protected string _rareSkillId;
		protected string _notAppliedRareSkill;
		protected global::lanvetor.rambo.defData.SlotSkillItem _notAppliedSlotSkill;
		protected int? _rareSkillChangeNumber;
		protected int? _skillSlotChangeNumber;
		protected global::lanvetor.rambo.defData.SlotSkillItem[] _skillSlots;
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.SlotAbilityItem, global::lanvetor.rambo.gameData.SlotAbilityItem> _abilitySlots;
		protected global::lanvetor.rambo.gameData.HeroRentData _rent;
		protected string[] _activeAbilityBonusesIds;
	}
}
