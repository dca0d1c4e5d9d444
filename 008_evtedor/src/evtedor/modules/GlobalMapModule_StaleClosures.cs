/*
 * Computes mine resource tribute for cells of a global map through two function objects, each
 * called with a cell id, a cell definition and a time, and defines a two-case result enum. The
 * collect function reads the cell and the player's heroes from context storage. It adds elapsed
 * production, hero skill bonuses and a perk bonus, clips the sum to the remaining capacity and
 * adds it to a shared one-element total. It then clears the cell's accumulated bonus and rewrites
 * its last tribute time. The rate function instead adds the cell's rate, scaled by hero
 * multipliers and a perk bonus, into its own one-element total.
 */
using System;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// Function object of arity three that collects one cell's tribute of resType into
	/// totalTribute[0], using the captured commandTime as the current time.
	/// </summary>
	public class GlobalMapModule_collectMinesTribute_695__Fun : haxe.lang.Function {
		
		public GlobalMapModule_collectMinesTribute_695__Fun(int[] totalTribute, string resType, int remainCapacity, double commandTime, evtedor.modules.GlobalMapModule _gthis) : base(3, 0) {
			this.totalTribute = totalTribute;
			this.resType = resType;
			this.remainCapacity = remainCapacity;
			this.commandTime = commandTime;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// Each argument arrives either in its numeric slot or as an object; when the object is the
		/// undefined sentinel the numeric slot holds the value, so cellId may be a number turned
		/// into a string.
		/// </summary>
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			double time = ((__fn_dyn3 == haxe.lang.Runtime.undefined) ? __fn_float3 : haxe.lang.Runtime.toDouble(__fn_dyn3));
			object cellDyn = ((__fn_dyn2 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float2)) : __fn_dyn2);
			string cellId = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(__fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1));
			object cellDef = CastTools.as_GlobalMapCellMineDef(cellDyn);
			// Cells whose definition is missing or has no rate for resType are skipped with no
			// change to the total or to storage.
			if (( cellDef != null ) && Reflect.hasField(haxe.lang.Runtime.getField(cellDef, "rate", 1269060320, true), resType)) {
				object cellVO = this._gthis.context.storage._get(new haxe.root.Array(new object[]{((string) ("self") ), ((string) ("globalMap") ), ((string) ("openCells") ), cellId}));
				if (cellVO == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:699: characters 31-89)");
				}
				object cell = CastTools.as_MineMapCell(cellVO);
				int tribute = ((int) (haxe.lang.Runtime.toInt(Reflect.field(haxe.lang.Runtime.getField(cellDef, "rate", 1269060320, true), resType))) );
				int capacity = ((int) (haxe.lang.Runtime.toInt(Reflect.field(haxe.lang.Runtime.getField(cellDef, "capacity", 1136329018, true), resType))) );
				// A missing accumulatedBonus becomes an empty object, so its lookup below yields
				// 0.
				object bonusObj = ((object) ((Reflect.hasField(cell, "accumulatedBonus")) ? (haxe.lang.Runtime.getField(cell, "accumulatedBonus", 1245937341, true)) : (new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}))) );
				// With commandTime - time = 7200000, rate 30 and an accumulated bonus of 5, the
				// value is 60 + 5 = 65; a capacity of 50 then cuts it to 50.
				int tributeVal = ( ((int) ((((commandTime - time)) * tribute) / 3600000.0) ) + ( ( (Reflect.hasField(bonusObj, resType)) ? ((int) (haxe.lang.Runtime.toInt(Reflect.field(bonusObj, resType))) ) : (0) ) ) );
				if (tributeVal > capacity) {
					tributeVal = capacity;
				}
				int totalBonus = 0;
				object heroesVO = this._gthis.context.storage._get(new haxe.root.Array(new object[]{((string) ("self") ), ((string) ("heroes") )}));
				if (heroesVO == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:709: characters 29-68)");
				}
				object heroes = ((object) (heroesVO) );
				{
					int heroIndex = 0;
					haxe.root.Array heroKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroes);
					while (( heroIndex < heroKeys.length )) {
						string hero = haxe.lang.Runtime.toString(heroKeys.__get(heroIndex++));
						object heroVO = Reflect.field(heroes, hero);
						if (Reflect.hasField(heroVO, "mapId")) {
							// The cell's playerMapId is read again for each hero; when it is null,
							// no hero adds a bonus.
							string playerMapId = haxe.lang.Runtime.toString(this._gthis.context.storage._get(new haxe.root.Array(new object[]{((string) ("self") ), ((string) ("globalMap") ), ((string) ("openCells") ), cellId, ((string) ("playerMapId") )})));
							if ((( playerMapId != default(string) )) && string.Equals(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(heroVO, "mapId", 52439447, true)), playerMapId)) {
								string skillId = haxe.lang.Runtime.toString(this._gthis.context.defs._get(new haxe.root.Array(new object[]{((string) ("heroes") ), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(heroVO, "defId", 1461859584, true)), ((string) ("skillId") )})));
								if ((skillId is null)) {
									throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:715: characters 46-97)");
								}
								{
									int effectIndex = 0;
									haxe.root.Array effects = ((haxe.root.Array) (this._gthis.context.defs._get(new haxe.root.Array(new object[]{((string) ("heroSkills") ), skillId, ((string) ("effects") )}))) );
									if ((effects is null)) {
										throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:716: characters 47-99)");
									}
									while (( effectIndex < effects.length )) {
										object effect = effects.__get(effectIndex);
										 ++effectIndex;
										// Only the first field name of each effect object is
										// checked, so an effect is counted only when
										// resGenIncrease is its first field.
										if (string.Equals(haxe.lang.Runtime.toString(Reflect.fields(effect).__get(0)), "resGenIncrease")) {
											object increase = haxe.lang.Runtime.getField(effect, "resGenIncrease", 664142578, true);
											int fusionLevel = ((int) (haxe.lang.Runtime.getField_f(heroVO, "fusionCounter", 245947224, true)) );
											// The fusion counter indexes the multiplier list,
											// clamped to its last entry: for [0.1, 0.2, 0.3], a
											// counter of 1 gives 0.2 and a counter of 5 gives 0.3.
											double multiplier = ( (( fusionLevel >= ((haxe.root.Array) (haxe.lang.Runtime.getField(increase, "multiplier", 18409345, true)) ).length )) ? (haxe.lang.Runtime.toDouble(((haxe.root.Array) (haxe.lang.Runtime.getField(increase, "multiplier", 18409345, true)) ).__get( (((haxe.root.Array) (haxe.lang.Runtime.getField(increase, "multiplier", 18409345, true)) ).length) - 1 ))) : (haxe.lang.Runtime.toDouble(((haxe.root.Array) (haxe.lang.Runtime.getField(increase, "multiplier", 18409345, true)) ).__get(fusionLevel))) );
											bool match;
											if (Reflect.hasField(increase, "resourceId")) {
												string matchVar;
												if (Reflect.hasField(increase, "resourceId")) {
													matchVar = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(increase, "resourceId", 1091300425, true));
												}else {
													throw haxe.lang.HaxeException.wrap("Field \"resourceId\" is missing");
												}
												match = string.Equals(matchVar, resType);
											}else {
												match = false;
											}
											bool match1;
											if (match) {
												match1 = true;
											}else {
												match1 = !Reflect.hasField(increase, "resourceId");
											}
											// match1 is false when resourceId names a different
											// resource, so only that resource gets the bonus.
											if ((match1) && Reflect.hasField(heroVO, "placeTime")) {
												// Bonus time starts at the later of the cell's time
												// and the hero's placeTime.
												double placeTime = time;
												double matchVar = 0.0;
												if (Reflect.hasField(heroVO, "placeTime")) {
													matchVar = haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(heroVO, "placeTime", 556489844, true));
												}else {
													throw haxe.lang.HaxeException.wrap("Field \"placeTime\" is missing");
												}
												if (( placeTime < matchVar )) {
													if (Reflect.hasField(heroVO, "placeTime")) {
														placeTime = haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(heroVO, "placeTime", 556489844, true));
													}else {
														throw haxe.lang.HaxeException.wrap("Field \"placeTime\" is missing");
													}
												}
												// The hero bonus is scaled production since
												// placeTime, capped at the scaled capacity: 7200000
												// elapsed, rate 30 and multiplier 0.5 give 30, and
												// capacity 50 caps it at 25.
												int matchVar1 = ((int) ((((commandTime - placeTime)) * tribute) / 3600000.0 * multiplier) );
												int matchVar2 = ((int) (( ( ((double)(capacity)) ) * multiplier )) );
												if (( matchVar1 > matchVar2 )) {
													matchVar1 = matchVar2;
												}
												totalBonus += matchVar1;
											}
										}
									}
								}
							}
						}
					}
				}
				// The perk value for MineProduce acts as a multiplier on the capped base tribute,
				// and the product is added to the hero bonus.
				totalBonus += ( (((int) ((((double)(tributeVal)) * ((double)(this._gthis.context.modules.perks.getPerksValueFromSelf("MineProduce", resType))))) )) );
				// With totalTribute[0] = 100, tributeVal = 50 and remainCapacity = 120, the
				// overflow is 30, so tributeVal drops to 20 and every bonus is dropped.
				int totalProduce = ( ( ( totalTribute[0] + tributeVal ) - remainCapacity ) );
				// The overflow is turned back into time at the cell's rate, so 30 units at rate 30
				// become 3600000, and lastTributeTime is set that far before commandTime so those
				// units accrue again.
				double perksBefore = ( (( totalProduce > 0 )) ? (( ((int) ((((double)(totalProduce)) * ((3600000.0 / ((double)(tribute))))) )) )) : (0.0) );
				if (( totalProduce > 0 )) {
					tributeVal -= totalProduce;
				}else {
					// Bonuses are added only when the base tribute fits, and the sum is clipped
					// again to the space left.
					tributeVal += totalBonus;
					int totalProduce1 = ( ( ( totalTribute[0] + tributeVal ) - remainCapacity ) );
					if (( totalProduce1 > 0 )) {
						tributeVal -= totalProduce1;
					}
				}
				// Adding to the shared array element lets the next invocation see the new running
				// total in its overflow check.
				totalTribute[0] += tributeVal;
				this._gthis.context.storage._delete(new haxe.root.Array(new object[]{((string) ("self") ), ((string) ("globalMap") ), ((string) ("openCells") ), cellId, ((string) ("accumulatedBonus") )}));
				// Stored as commandTime minus the overflow time, which is commandTime itself when
				// nothing overflowed.
				this._gthis.context.storage._set(new haxe.root.Array(new object[]{((string) ("self") ), ((string) ("globalMap") ), ((string) ("openCells") ), cellId, ((string) ("lastTributeTime") )}), ( commandTime - perksBefore ));
			}
			 
			return default(object);
		}
		
		
		/// <summary>
		/// One-element array shared with the object's creator, so each invocation adds to the same
		/// running total.
		/// </summary>
		public int[] totalTribute;
		
		public string resType;
		
		/// <summary>
		/// Space left for the resource; the sum of totalTribute[0] and the new tribute is kept at
		/// or below it.
		/// </summary>
		public int remainCapacity;
		
		public double commandTime;
		
		public evtedor.modules.GlobalMapModule _gthis;
		
	}
	
	
}

namespace evtedor.modules {
	/// <summary>
	/// Function object of arity three that adds one cell's effective rate for type into rate1[0],
	/// reading hero data from storage and the cell's playerMapId from the captured openCells.
	/// </summary>
	public class GlobalMapModule_getResTributeRate_819__Fun : haxe.lang.Function {
		
		public GlobalMapModule_getResTributeRate_819__Fun(string type, int[] rate1, double perkBonus, object openCells, evtedor.modules.GlobalMapModule _gthis) : base(3, 0) {
			this.type = type;
			this.rate1 = rate1;
			this.perkBonus = perkBonus;
			this.openCells = openCells;
			this._gthis = _gthis;
		}
		
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			double time = ((__fn_dyn3 == haxe.lang.Runtime.undefined) ? __fn_float3 : haxe.lang.Runtime.toDouble(__fn_dyn3));
			object cellDyn = ((__fn_dyn2 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float2)) : __fn_dyn2);
			string cellId = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(__fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1));
			object cellDef = CastTools.as_GlobalMapCellMineDef(cellDyn);
			// Cells with no definition or no rate for type add nothing.
			if (( cellDef != null ) && Reflect.hasField(haxe.lang.Runtime.getField(cellDef, "rate", 1269060320, true), type)) {
				object heroesVO = this._gthis.context.storage._get(new haxe.root.Array(new object[]{((string) ("self") ), ((string) ("heroes") )}));
				if (heroesVO == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:823: characters 37-76)");
				}
				object heroes = ((object) (heroesVO) );
				// The factor starts at 1, so the base rate is kept and every hero multiplier and
				// the perk bonus add on top of it.
				double fusionDateBonus = 1.0;
				{
					int heroIndex = 0;
					haxe.root.Array heroKeys = Reflect.fields(heroes);
					while (( heroIndex < heroKeys.length )) {
						string pid = haxe.lang.Runtime.toString(heroKeys.__get(heroIndex++));
						object d = Reflect.field(heroes, pid);
						// A hero counts when its mapId, as a string, equals the playerMapId of
						// this cell in openCells.
						if (string.Equals(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(d, "mapId", 52439447, true)), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(Reflect.field(this.openCells, cellId), "playerMapId", 167693942, true)))) {
							string skillId0 = haxe.lang.Runtime.toString(this._gthis.context.defs._get(new haxe.root.Array(new object[]{((string) ("heroes") ), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(d, "defId", 1461859584, true)), ((string) ("skillId") )})));
							// A hero with no skill id is skipped here rather than raising an
							// error.
							if (!string.Equals(skillId0, default(string))) {
								{
									int effectIndex = 0;
									haxe.root.Array effects = ((haxe.root.Array) (this._gthis.context.defs._get(new haxe.root.Array(new object[]{((string) ("heroSkills") ), skillId0, ((string) ("effects") )}))) );
									if ((effects is null)) {
										throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:830: characters 47-99)");
									}
									while (( effectIndex < effects.length )) {
										object effect = effects.__get(effectIndex);
										 ++effectIndex;
										if (string.Equals(haxe.lang.Runtime.toString(Reflect.fields(effect).__get(0)), "resGenIncrease")) {
											object increase = haxe.lang.Runtime.getField(effect, "resGenIncrease", 664142578, true);
											int fusionLevel = ((int) (haxe.lang.Runtime.getField_f(d, "fusionCounter", 245947224, true)) );
											// The multiplier is chosen by fusion counter and
											// clamped to the list's last entry, as in the collect
											// function, but here it is summed into one factor.
											fusionDateBonus += ( (( fusionLevel >= ((haxe.root.Array) (haxe.lang.Runtime.getField(increase, "multiplier", 18409345, true)) ).length )) ? (haxe.lang.Runtime.toDouble(((haxe.root.Array) (haxe.lang.Runtime.getField(increase, "multiplier", 18409345, true)) ).__get( (((haxe.root.Array) (haxe.lang.Runtime.getField(increase, "multiplier", 18409345, true)) ).length) - 1 ))) : (haxe.lang.Runtime.toDouble(((haxe.root.Array) (haxe.lang.Runtime.getField(increase, "multiplier", 18409345, true)) ).__get(fusionLevel))) );
										}
									}
								}
							}
						}
					}
				}
				fusionDateBonus += this.perkBonus;
				// A cell rate of 40 with hero multipliers 0.2 and 0.1 and a perk bonus of 0.5
				// gives 40 × 1.8 = 72, truncated to an integer.
				this.rate1[0] += ( (((int) ((((double)(haxe.lang.Runtime.toInt(Reflect.field(haxe.lang.Runtime.getField(cellDef, "rate", 1269060320, true), this.type))))) * fusionDateBonus)) )) ;
			}
			 
			return default(object);
		}
		
		
		public string type;
		
		/// <summary>
		/// One-element array shared with the creator, so every invocation adds to the same total.
		/// </summary>
		public int[] rate1;
		
		public double perkBonus;
		
		public object openCells;
		
		public evtedor.modules.GlobalMapModule _gthis;
		
	}
	
	
}

namespace evtedor.modules {
	/// <summary>
	/// Enumeration with two cases: AddedParts at index 0 and AddedHero at index 1.
	/// </summary>
	public class AddHeroPartsResultKind : haxe.lang.Enum {
		public AddHeroPartsResultKind(int index) : base(index) {
			
		}
		
		public static readonly string[] __hx_constructs = new string[]{"AddedParts", "AddedHero"};
		
		public static readonly AddHeroPartsResultKind AddedParts = new AddHeroPartsResultKind(0);
		
		public static readonly AddHeroPartsResultKind AddedHero = new AddHeroPartsResultKind(1);
		
		/// <summary>
		/// The tag is the case name found by index in __hx_constructs, so that array must stay in
		/// index order.
		/// </summary>
		public override string getTag() { return __hx_constructs[index]; }
		
	}
	
	
}
