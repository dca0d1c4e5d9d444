/*
 * Callbacks that the global map module runs once for each open map cell, plus one that weighs
 * reward entries. Each map callback receives a cell id, the cell's def and a per-cell value. Zone
 * and story cells get their lastTributeTime reset and a fixed tribute paid. For mine cells that
 * produce the requested resource, the tribute comes from the module's getMineCellTribute and
 * getMineCellHeroBonusTribute, is clipped to the capacity the caller passes, and is summed into
 * one-element arrays shared by every call. The collecting callbacks also delete the cell's
 * accumulatedBonus and set its lastTributeTime earlier by the time that unfitted tribute
 * represents at the mine's rate; one callback instead sums a mine's rate boosted by the heroes on
 * its map and by perkBonus.
 */
using System;
namespace evtedor.modules {

/// <summary>
/// Pays the same totalTribute of resType once for each zone or story cell it is called with; cells
/// of any other type are skipped.
/// </summary>
public class GlobalMapModule_collectZonesTribute_717__Fun : global::haxe.lang.Function {
	
	
	public GlobalMapModule_collectZonesTribute_717__Fun(int totalTribute, string resType, double deltaTime, double commandTime, global::evtedor.modules.GlobalMapModule _gthis) : base(3, 0) {
		this.totalTribute = totalTribute;
		this.resType = resType;
		this.deltaTime = deltaTime;
		this.commandTime = commandTime;
		this._gthis = _gthis;
	}
	
	
	public  int totalTribute;
	
	public  string resType;
	
	public  double deltaTime;
	
	public  double commandTime;
	
	public  global::evtedor.modules.GlobalMapModule _gthis;
	
	public  override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
		// Each argument arrives as a number slot and an object slot; when the object slot holds
		// Runtime.undefined, the value was passed in the number slot, so the number is used. Here
		// the third argument is the value, the second the def and the first the id.
		double cellValue = ( (__fn_dyn3 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (__fn_float3) : (global::haxe.lang.Runtime.toDouble(__fn_dyn3)) );
		object cellDef = ( (__fn_dyn2 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float2) ) : (__fn_dyn2) );
		string cellId = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
		// Only the exact type strings "zone" and "story" pass.
		if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)), "zone") || string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)), "story")) {
			{
				// Stored as commandTime minus deltaTime: with commandTime 10000 and deltaTime 400,
				// the cell's lastTributeTime becomes 9600.
				this._gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("globalMap") ), ((object) ("openCells") ), ((object) (cellId) ), ((object) ("lastTributeTime") )}), ( this.commandTime - this.deltaTime ));
				// Each matching cell adds the full totalTribute, so two matching cells pay it
				// twice.
				this._gthis.context.modules.player.addOneResource(this.resType, this.totalTribute, global::evtedor.ResourceChangeReason.TributeCollect);
			}
			
		}
		
		return default(object);
	}
	
}


/// <summary>
/// Sums what each mine producing resType would yield into totalTribute[0] without storing anything;
/// when withinLimits is true, the sum is held to remainCapacity.
/// </summary>
public class GlobalMapModule_getMinesTributeAmountForResType_774__Fun : global::haxe.lang.Function {
	
	
	public GlobalMapModule_getMinesTributeAmountForResType_774__Fun(bool withinLimits, int[] totalTribute, string resType, int remainCapacity, double commandTime, global::evtedor.modules.GlobalMapModule _gthis) : base(3, 0) {
		this.withinLimits = withinLimits;
		this.totalTribute = totalTribute;
		this.resType = resType;
		this.remainCapacity = remainCapacity;
		this.commandTime = commandTime;
		this._gthis = _gthis;
	}
	
	
	public  bool withinLimits;
	
	/// <summary>
	/// A one-element array: each call adds into slot 0, and anyone holding the same array sees the
	/// running sum, which the overflow checks also read.
	/// </summary>
	public  int[] totalTribute;
	
	public  string resType;
	
	public  int remainCapacity;
	
	public  double commandTime;
	
	public  global::evtedor.modules.GlobalMapModule _gthis;
	
	public  override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
		double cellValue = ( (__fn_dyn3 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (__fn_float3) : (global::haxe.lang.Runtime.toDouble(__fn_dyn3)) );
		object cellDef = ( (__fn_dyn2 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float2) ) : (__fn_dyn2) );
		string cellId = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
		object mineDef = global::evtedor.CastTools.as_GlobalMapCellMineDef(cellDef);
		// Only mine defs whose rate object has a field named resType count; a def that is not a
		// mine casts to null and is skipped.
		if (( mineDef != default(object) ) && haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(mineDef, "rate", 1269060320, true), this.resType)) {
			{
				int tribute = this._gthis.getMineCellTribute(cellId, mineDef, cellValue, this.resType, this.commandTime);
				int heroBonus = this._gthis.getMineCellHeroBonusTribute(tribute, cellId, mineDef, cellValue, this.resType, this.commandTime);
				// Overflow is measured against the running total: with remainCapacity 100,
				// totalTribute[0] 90 and a tribute of 20, overflow is 10.
				int overflow = ( ( this.totalTribute[0] + tribute ) - this.remainCapacity );
				// If the base tribute already overflows, it is cut to the remaining room and the
				// hero bonus is dropped; in the example the tribute becomes 10 and the total
				// reaches 100. When withinLimits is false this branch is never taken, so base and
				// bonus are always counted in full.
				if ((overflow > 0) && this.withinLimits) {
					tribute -= overflow;
				}
				else {
					tribute += heroBonus;
					// The base fits, so the bonus is added and overflow is checked again: a total
					// of 70, a tribute of 20 and a bonus of 15 against capacity 100 give 105, so 5
					// is cut and 30 is counted.
					int bonusOverflow = ( ( this.totalTribute[0] + tribute ) - this.remainCapacity );
					if ((bonusOverflow > 0) && this.withinLimits) {
						tribute -= bonusOverflow;
					}
					
				}
				
				this.totalTribute[0] += tribute;
			}
			
		}
		
		return default(object);
	}
	
}


/// <summary>
/// Works like the preview but is always held to remainCapacity, and it also resets each counted
/// mine's stored tribute state; it adds no resources to the player itself.
/// </summary>
public class GlobalMapModule_collectMinesTribute_801__Fun : global::haxe.lang.Function {
	
	
	public GlobalMapModule_collectMinesTribute_801__Fun(int[] totalTribute, string resType, int remainCapacity, double commandTime, global::evtedor.modules.GlobalMapModule _gthis) : base(3, 0) {
		this.totalTribute = totalTribute;
		this.resType = resType;
		this.remainCapacity = remainCapacity;
		this.commandTime = commandTime;
		this._gthis = _gthis;
	}
	
	
	public  int[] totalTribute;
	
	public  string resType;
	
	public  int remainCapacity;
	
	public  double commandTime;
	
	public  global::evtedor.modules.GlobalMapModule _gthis;
	
	public  override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
		double cellValue = ( (__fn_dyn3 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (__fn_float3) : (global::haxe.lang.Runtime.toDouble(__fn_dyn3)) );
		object cellDef = ( (__fn_dyn2 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float2) ) : (__fn_dyn2) );
		string cellId = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
		object mineDef = global::evtedor.CastTools.as_GlobalMapCellMineDef(cellDef);
		if (( mineDef != default(object) ) && haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(mineDef, "rate", 1269060320, true), this.resType)) {
			{
				// The mine's rate for resType, used here only to turn overflow into time.
				int rate = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(mineDef, "rate", 1269060320, true), this.resType))) );
				int tribute = this._gthis.getMineCellTribute(cellId, mineDef, cellValue, this.resType, this.commandTime);
				int heroBonus = this._gthis.getMineCellHeroBonusTribute(tribute, cellId, mineDef, cellValue, this.resType, this.commandTime);
				int overflow = ( ( this.totalTribute[0] + tribute ) - this.remainCapacity );
				// Overflow becomes a time shift of overflow × 3.6e6 / rate, truncated to an int:
				// an overflow of 10 at rate 50 gives 720000. With no overflow, the shift is 0.
				double timeShift = ( (overflow > 0) ? ((((int) (( overflow * ( 3.6e6 / rate ) )) ))) : (0) );
				// The same clipping as the preview, without a withinLimits switch: an overflowing
				// base loses the bonus, while a fitting base takes the bonus and is cut back to
				// capacity if needed.
				if (overflow > 0) {
					tribute -= overflow;
				}
				else {
					tribute += heroBonus;
					int bonusOverflow = ( ( this.totalTribute[0] + tribute ) - this.remainCapacity );
					if (bonusOverflow > 0) {
						tribute -= bonusOverflow;
					}
					
				}
				
				this.totalTribute[0] += tribute;
				// accumulatedBonus is deleted before lastTributeTime is set, both under the same
				// cell path.
				this._gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("globalMap") ), ((object) ("openCells") ), ((object) (cellId) ), ((object) ("accumulatedBonus") )}));
				// lastTributeTime is set timeShift before commandTime, 720000 earlier in the
				// example above; with no overflow it is commandTime itself.
				this._gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("globalMap") ), ((object) ("openCells") ), ((object) (cellId) ), ((object) ("lastTributeTime") )}), ( this.commandTime - timeShift ));
			}
			
		}
		
		return default(object);
	}
	
}


/// <summary>
/// Adds to rate1[0] each mine's rate for type, multiplied by the skill bonuses of heroes on the
/// cell's map and by perkBonus.
/// </summary>
public class GlobalMapModule_getResTributeRate_900__Fun : global::haxe.lang.Function {
	
	
	public GlobalMapModule_getResTributeRate_900__Fun(string type, int[] rate1, double perkBonus, object openCells, global::evtedor.modules.GlobalMapModule _gthis) : base(3, 0) {
		this.type = type;
		this.rate1 = rate1;
		this.perkBonus = perkBonus;
		this.openCells = openCells;
		this._gthis = _gthis;
	}
	
	
	public  string type;
	
	public  int[] rate1;
	
	public  double perkBonus;
	
	public  object openCells;
	
	public  global::evtedor.modules.GlobalMapModule _gthis;
	
	public  override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
		double cellValue = ( (__fn_dyn3 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (__fn_float3) : (global::haxe.lang.Runtime.toDouble(__fn_dyn3)) );
		object cellDef = ( (__fn_dyn2 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float2) ) : (__fn_dyn2) );
		string cellId = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
		object mineDef = global::evtedor.CastTools.as_GlobalMapCellMineDef(cellDef);
		if (( mineDef != default(object) ) && haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(mineDef, "rate", 1269060320, true), this.type)) {
			{
				// A missing self.heroes throws rather than counting as no heroes; a hero skill
				// with no effects list throws too.
				object heroesValue = this._gthis.context.storage._get(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("heroes") )}));
				object heroes = default(object);
				if (( heroesValue != default(object) )) {
					heroes = heroesValue;
				}
				else {
					throw new global::haxe.lang.HaxeException(global::haxe.lang.Runtime.concat("Value is null! (at ", "src/rambo/modules/GlobalMapModule.hx:921: characters 37-76)"));
				}
				
				double multiplier = 1.0;
				// Every resGenIncrease found, from the hero's own skill and from each skill slot,
				// is pushed here and combined in one call to calcSkillPowerWithPenalty.
				global::haxe.root.Array<object> skillPowers = new global::haxe.root.Array<object>(0);
				{
					int _g = 0;
					global::haxe.root.Array<object> _g1 = haxe.root.Reflect.fields(heroes);
					while (( _g < _g1.length )) {
						string heroKey = global::haxe.lang.Runtime.toString(_g1[_g]);
						 ++_g;
						object hero = haxe.root.Reflect.field(heroes, heroKey);
						// A hero is matched by comparing its mapId with the playerMapId stored in
						// openCells for this cell, both as strings.
						if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "mapId", 52439447, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(this.openCells, cellId), "playerMapId", 167693942, true)))) {
							string skillId = global::haxe.lang.Runtime.toString(this._gthis.context.defs._get(new global::haxe.root.Array<object>(new object[]{((object) ("heroes") ), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), ((object) ("skillId") )})));
							// A hero def without a skillId goes straight to the skill slots.
							if (!string.Equals(skillId, default(string))) {
								{
									int effectIndex = 0;
									global::haxe.root.Array<object> effectsValue = ((global::haxe.root.Array<object>) (this._gthis.context.defs._get(new global::haxe.root.Array<object>(new object[]{((object) ("heroSkills") ), ((object) (skillId) ), ((object) ("effects") )}))) );
									global::haxe.root.Array<object> effects = default(global::haxe.root.Array<object>);
									if (( effectsValue != default(object) )) {
										effects = effectsValue;
									}
									else {
										throw new global::haxe.lang.HaxeException(global::haxe.lang.Runtime.concat("Value is null! (at ", "src/rambo/modules/GlobalMapModule.hx:929: characters 47-99)"));
									}
									
									while (( effectIndex < effects.length )) {
										object effect = effects[effectIndex];
										 ++effectIndex;
										// Only the first field name of each effect is tested, so
										// an effect counts as a resGenIncrease only when that is
										// its first key.
										if (string.Equals(global::haxe.lang.Runtime.toString(haxe.root.Reflect.fields(effect)[0]), "resGenIncrease")) {
											object increase = global::haxe.lang.Runtime.getField(effect, "resGenIncrease", 664142578, true);
											int fusionCounter = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true))) );
											// The power is fuseMultiplier at index fusionCounter,
											// clamped to the last entry: with [1, 1.5, 2], a
											// fusionCounter of 5 reads 2.
											skillPowers.push(( ( fusionCounter >= ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(increase, "fuseMultiplier", 1251020418, true)) ).length ) ? (global::haxe.lang.Runtime.toDouble(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(increase, "fuseMultiplier", 1251020418, true)) )[(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(increase, "fuseMultiplier", 1251020418, true)) ).length - 1)])) : (global::haxe.lang.Runtime.toDouble(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(increase, "fuseMultiplier", 1251020418, true)) )[fusionCounter]))) );
										}
										
									}
									
								}
								
							}
							
							// Slots are read only when skillSlots is non-null; each slot's skill
							// must have an effects list, or the call throws.
							if (( ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true)) ) != default(object) )) {
								{
									global::haxe.root.Array<object> _g2 = default(global::haxe.root.Array<object>);
									if (haxe.root.Reflect.hasField(hero, "skillSlots")) {
										_g2 = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true)) );
									}
									else {
										throw new global::haxe.lang.HaxeException("Field \"skillSlots\" is missing");
									}
									
									{
										int _g3 = 0;
										int _g4 = _g2.length;
										while (( _g3 < _g4 )) {
											object _g5 = _g2[_g3];
											 ++_g3;
											object slot = _g5;
											{
												int slotEffectIndex = 0;
												global::haxe.root.Array<object> slotEffectsValue = ((global::haxe.root.Array<object>) (this._gthis.context.defs._get(new global::haxe.root.Array<object>(new object[]{((object) ("heroSkills") ), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slot, "skillId", 857480140, true)), ((object) ("effects") )}))) );
												global::haxe.root.Array<object> slotEffects = default(global::haxe.root.Array<object>);
												if (( slotEffectsValue != default(object) )) {
													slotEffects = slotEffectsValue;
												}
												else {
													throw new global::haxe.lang.HaxeException(global::haxe.lang.Runtime.concat("Value is null! (at ", "src/rambo/modules/GlobalMapModule.hx:940: characters 51-117)"));
												}
												
												while (( slotEffectIndex < slotEffects.length )) {
													object slotEffect = slotEffects[slotEffectIndex];
													 ++slotEffectIndex;
													if (string.Equals(global::haxe.lang.Runtime.toString(haxe.root.Reflect.fields(slotEffect)[0]), "resGenIncrease")) {
														object slotIncrease = global::haxe.lang.Runtime.getField(slotEffect, "resGenIncrease", 664142578, true);
														int slotLevel = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(slot, "level", 1919096196, true))) );
														// The same clamp as for the hero's own skill, but
														// indexed by the slot's level into
														// slotLevelMultipliers.
														skillPowers.push(( ( slotLevel >= ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(slotIncrease, "slotLevelMultipliers", 815327436, true)) ).length ) ? (global::haxe.lang.Runtime.toDouble(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(slotIncrease, "slotLevelMultipliers", 815327436, true)) )[(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(slotIncrease, "slotLevelMultipliers", 815327436, true)) ).length - 1)])) : (global::haxe.lang.Runtime.toDouble(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(slotIncrease, "slotLevelMultipliers", 815327436, true)) )[slotLevel]))) );
													}
													
												}
												
											}
											
										}
										
									}
									
								}
								
							}
							
						}
						
					}
					
				}
				
				// The multiplier starts at 1: if calcSkillPowerWithPenalty returns 0.25 and
				// perkBonus is 0.5, it becomes 1.75, and a rate of 100 adds 175 after truncation
				// to an int.
				multiplier += this._gthis.context.modules.heroSkills.calcSkillPowerWithPenalty(skillPowers);
				multiplier += this.perkBonus;
				this.rate1[0] += ((int) ((global::haxe.lang.Runtime.toInt(haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(mineDef, "rate", 1269060320, true), this.type)) * multiplier)) );
			}
			
		}
		
		return default(object);
	}
	
}


/// <summary>
/// Preview of one owned mine's tribute for resType. The base tribute is counted while it fits the
/// capacity left after the sale pickup and the mines before it, the rest is overflow; the heroes'
/// and perks' bonus is counted on top.
/// </summary>
public class GlobalMapModule_getMinesTribute_783__Fun : global::haxe.lang.Function {
	
	public GlobalMapModule_getMinesTribute_783__Fun(int[] capacity, int[] overflow, string resType, int remainCapacity, double produceAdd, double commandTime, int[] tribute, global::evtedor.modules.GlobalMapModule _gthis) : base(3, 0) {
		this.capacity = capacity;
		this.overflow = overflow;
		this.resType = resType;
		this.remainCapacity = remainCapacity;
		this.produceAdd = produceAdd;
		this.commandTime = commandTime;
		this.tribute = tribute;
		this._gthis = _gthis;
	}
	
	public  int[] capacity;
	
	public  int[] overflow;
	
	public  string resType;
	
	public  int remainCapacity;
	
	public  double produceAdd;
	
	public  double commandTime;
	
	public  int[] tribute;
	
	public  global::evtedor.modules.GlobalMapModule _gthis;
	
	public  override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
		// Here the def comes in the third argument and the second is ignored, unlike the callbacks
		// above.
		object cellDef = ( (__fn_dyn3 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float3) ) : (__fn_dyn3) );
		string cellId = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
		object mineDef = global::evtedor.CastTools.as_GlobalMapCellMineDef(cellDef);
		if (( mineDef != default(object) ) && haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(mineDef, "rate", 1269060320, true), this.resType)) {
			// The start time is the mine's own stored lastTributeTime, not a value passed in.
			double lastTributeTime = this._gthis.getLastTributeTime(cellId);
			int mineTribute = this._gthis.getMineCellTribute(cellId, mineDef, lastTributeTime, this.resType, this.commandTime);
			// The bonus is the heroes' bonus plus mineTribute × produceAdd, truncated: a
			// mineTribute of 40 with produceAdd 0.5 adds 20. The bonus is counted even when the
			// base overflows.
			int bonus = this._gthis.getMineCellHeroBonusTribute(mineTribute, cellId, mineDef, lastTributeTime, this.resType, this.commandTime) + ((int) (( mineTribute * this.produceAdd )) );
			// tribute[0] already holds the bonuses of earlier mines, so those bonuses shrink the
			// room too; for example, 100 − 20 − 50 = 30.
			int room = ( ( this.remainCapacity - this.capacity[0] ) - this.tribute[0] );
			// Fit is mineTribute held to the room and never below 0: a mineTribute of 40 with room
			// 30 fits 30 and adds 10 to overflow, and a negative room fits 0.
			int fit = ( (mineTribute > room) ? ( (room > 0) ? (room) : (0) ) : (mineTribute) );
			this.tribute[0] += ( fit + bonus );
			this.overflow[0] += ( mineTribute - fit );
		}
		
		return default(object);
	}
	
}


/// <summary>
/// Collects one owned mine's tribute for resType. The base tribute goes to storage; what does not fit
/// is turned back into time at the mine's hourly rate, so it stays owed. The heroes' and perks' bonus
/// is summed into overflow, which the caller pays after all mines.
/// </summary>
public class GlobalMapModule_collectMinesTribute_830__Fun : global::haxe.lang.Function {
	
	public GlobalMapModule_collectMinesTribute_830__Fun(int[] overflow, string resType, int remainCapacity, double produceAdd, double commandTime, global::evtedor.modules.GlobalMapModule _gthis) : base(3, 0) {
		this.overflow = overflow;
		this.resType = resType;
		this.remainCapacity = remainCapacity;
		this.produceAdd = produceAdd;
		this.commandTime = commandTime;
		this._gthis = _gthis;
	}
	
	public  int[] overflow;
	
	public  string resType;
	
	public  int remainCapacity;
	
	public  double produceAdd;
	
	public  double commandTime;
	
	public  global::evtedor.modules.GlobalMapModule _gthis;
	
	public  override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
		object cellDef = ( (__fn_dyn3 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float3) ) : (__fn_dyn3) );
		string cellId = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
		object mineDef = global::evtedor.CastTools.as_GlobalMapCellMineDef(cellDef);
		if (( mineDef != default(object) ) && haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(mineDef, "rate", 1269060320, true), this.resType)) {
			// The rate feeds only the time shift; a rate of 0 gives no shift.
			int rate = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(mineDef, "rate", 1269060320, true), this.resType));
			double lastTributeTime = this._gthis.getLastTributeTime(cellId);
			int mineTribute = this._gthis.getMineCellTribute(cellId, mineDef, lastTributeTime, this.resType, this.commandTime);
			// The bonus goes into overflow for the caller to pay, not to storage here.
			this.overflow[0] += ( this._gthis.getMineCellHeroBonusTribute(mineTribute, cellId, mineDef, lastTributeTime, this.resType, this.commandTime) + ((int) (( mineTribute * this.produceAdd )) ) );
			// This callback never lowers remainCapacity, so each mine is compared with the same
			// value: with remainCapacity 100, a tribute of 130 leaves notFit at 30.
			int notFit = ( (mineTribute > this.remainCapacity) ? ( mineTribute - this.remainCapacity ) : (0) );
			// Whatever addOneResource returns is added to notFit, so the time shift covers both
			// the amount cut before the call and that returned amount.
			notFit += this._gthis.context.modules.player.addOneResource(this.resType, ( mineTribute - notFit ), global::evtedor.ResourceChangeReason.TributeCollect);
			// A notFit of 30 at rate 60 gives 30 × 60000 = 1800000 after truncation to an int;
			// there is no shift when nothing is left over or the rate is not positive.
			double timeShift = ( ( (notFit > 0) && (rate > 0) ) ? (((double) (((int) (( notFit * ( 3.6e6 / rate ) )) ))) ) : (0.0) );
			// accumulatedBonus is deleted first, then lastTributeTime is set back by the shift.
			this._gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("globalMap") ), ((object) ("openCells") ), ((object) (cellId) ), ((object) ("accumulatedBonus") )}));
			this._gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("globalMap") ), ((object) ("openCells") ), ((object) (cellId) ), ((object) ("lastTributeTime") )}), ( this.commandTime - timeShift ));
		}
		
		return default(object);
	}
	
}


/// <summary>
/// Weight of one temporary buff cell reward entry for the weighted pick.
/// </summary>
public class GlobalMapModule_chooseTemporaryBuffCellRewardConsumable_297__Fun : global::haxe.lang.Function {
	
	public GlobalMapModule_chooseTemporaryBuffCellRewardConsumable_297__Fun() : base(1, 1) {
	}
	
	public  override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		object item = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : (__fn_dyn1) );
		// The weight field is read as a number and truncated, so 2.7 weighs 2.
		return ((double) (((int) (global::haxe.lang.Runtime.getField_f(item, "weight", 27685240, true)) )) );
	}
	
}


} // end namespace evtedor.modules
