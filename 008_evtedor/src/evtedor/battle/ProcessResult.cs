/*
 * Gathers a battle's outcome. The constructor sets victory, building healths, damage and time, and
 * starts the squad, mine, hero-health and cast-count collections empty for other code to fill.
 * createBuildingHealthLeftMap turns the live buildings into the health map the constructor takes.
 * areAllSquadsDead reads the filled squads map. Every field is also reachable by name through the
 * accessors below.
 */
namespace evtedor.battle {
	/// <summary>
	/// The outcome of a battle. Healths of buildings and defending heroes are in hundredths of a
	/// percent of full health (10000 is whole), squads are keyed by their external id, and
	/// remainingEnergy is in the raw hundredths State keeps.
	/// </summary>
	public class ProcessResult : global::haxe.lang.HxObject {
		public ProcessResult(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public ProcessResult(bool victory, global::haxe.ds.IntMap buildingsHealthLeft, double damageDealt, int battleTime) {
			global::evtedor.battle.ProcessResult.__hx_ctor_rambo_battle_ProcessResult(this, victory, buildingsHealthLeft, damageDealt, battleTime);
		}
		
		
		/// <summary>
		/// remainingEnergy is not set here and stays 0 until assigned.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_ProcessResult(global::evtedor.battle.ProcessResult __hx_this, bool victory, global::haxe.ds.IntMap buildingsHealthLeft, double damageDealt, int battleTime) {
			__hx_this.victory = victory;
			__hx_this.buildingsHealthLeft = buildingsHealthLeft;
			__hx_this.damageDealt = damageDealt;
			__hx_this.battleTime = battleTime;
			__hx_this.squads = new global::haxe.ds.IntMap();
			__hx_this.triggeredMines = new global::haxe.root.Array(new object[]{});
			__hx_this.defenderHeroHealth = new global::haxe.ds.StringMap();
			__hx_this.actionCastCount = new global::haxe.ds.StringMap();
		}
		
		
		public bool victory;
		
		public int battleTime;
		
		public double damageDealt;
		
		public global::haxe.ds.IntMap squads;
		
		public global::haxe.ds.IntMap buildingsHealthLeft;
		
		public global::haxe.root.Array triggeredMines;
		
		public global::haxe.ds.StringMap defenderHeroHealth;
		
		public int remainingEnergy;
		
		public global::haxe.ds.StringMap actionCastCount;
		
		/// <summary>
		/// Health left of every building by its map item id, taken when the end of the battle is
		/// decided. A building with 500 of 2000 left gives 2500.
		/// </summary>
		public static global::haxe.ds.IntMap createBuildingHealthLeftMap(global::evtedor.battle.ObjectCollection objects) {
			global::haxe.ds.IntMap healthes = new global::haxe.ds.IntMap();
			int index = 0;
			global::evtedor.battle.entities.MapObject[] objs = objects.objects;
			while (( index < objs.Length )) {
				// The as-cast gives null for map objects that are not buildings, so those are left
				// out.
				global::evtedor.battle.entities.Building building = ( objs[index++] as global::evtedor.battle.entities.Building );
				// Buildings whose full health is 0 or less are skipped, which keeps the division
				// below from dividing by zero.
				if (( ( building != null ) && ( building.stats.health > 0 ) )) {
					// Health below 0 is reported as 0, never as a negative share.
					int health = ( (( building.health < 0 )) ? (0) : (building.health) );
					// The product is taken as long so health * 10000 cannot overflow. Integer
					// division truncates, so 1 of 3 gives 3333. A later building with the same
					// extId replaces the earlier entry.
					healthes.@set(building.extId, ((int) (( ( ((long) (health) ) * 10000 ) / building.stats.health )) ));
				}
				
			}
			
			return healthes;
		}
		
		
		/// <summary>
		/// True when no squad has a regular unit or a hero left.
		/// </summary>
		public virtual bool areAllSquadsDead() {
			// Drives the value iterator through dynamic calls by name. With no squads the loop
			// never runs and the answer is true.
			object results = new global::haxe.ds._IntMap.IntMapValueIterator(this.squads);
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(results, "hasNext", 407283053, null))) {
				global::evtedor.battle.SquadResult squad = ((global::evtedor.battle.SquadResult) (global::haxe.lang.Runtime.callField(results, "next", 1224901875, null)) );
				// A squad still has units while it has lost fewer than it started with: 5 initial
				// healths and 4 losses mean it is alive.
				if (( squad.losses.units < squad.initialUnitHealths.length )) {
					return false;
				}
				
				// A hero counts only when the squad began with positive hero health, and it is
				// dead once losses.hero is set.
				if (( ( squad.initialHeroHealth > 0 ) && ( squad.losses.hero == null ) )) {
					return false;
				}
				
			}
			
			return true;
		}
		
		
		/// <summary>
		/// damageDealt keeps the double unchanged, while the two ints are truncated toward zero.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1516878181:
						this.battleTime = ((int) (@value) );
						return @value;
					case 930772313:
						this.damageDealt = @value;
						return @value;
					case 1103593566:
						this.remainingEnergy = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1946840018:
						this.victory = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					case 1516878181:
						this.battleTime = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 930772313:
						this.damageDealt = global::haxe.lang.Runtime.toDouble(@value);
						return @value;
					case 1492251769:
						this.squads = ((global::haxe.ds.IntMap) (@value));
						return @value;
					case 1811814178:
						this.buildingsHealthLeft = ((global::haxe.ds.IntMap) (@value));
						return @value;
					case 640422761:
						this.triggeredMines = ((global::haxe.root.Array) (@value));
						return @value;
					case 922648377:
						this.defenderHeroHealth = ((global::haxe.ds.StringMap) (@value));
						return @value;
					case 1103593566:
						this.remainingEnergy = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 502415098:
						this.actionCastCount = ((global::haxe.ds.StringMap) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// areAllSquadsDead is returned as a Closure bound to this instance; every other name gives
		/// the stored field.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 713989450:
						return new global::haxe.lang.Closure(this, "areAllSquadsDead", 713989450);
					case 1946840018:
						return this.victory;
					case 1516878181:
						return this.battleTime;
					case 930772313:
						return this.damageDealt;
					case 1492251769:
						return this.squads;
					case 1811814178:
						return this.buildingsHealthLeft;
					case 640422761:
						return this.triggeredMines;
					case 922648377:
						return this.defenderHeroHealth;
					case 1103593566:
						return this.remainingEnergy;
					case 502415098:
						return this.actionCastCount;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1516878181:
						return (double) this.battleTime;
					case 930772313:
						return this.damageDealt;
					case 1103593566:
						return (double) this.remainingEnergy;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Runs areAllSquadsDead and returns its result boxed for the dynamic caller.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 713989450:
						return this.areAllSquadsDead();
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		/// <summary>
		/// Adds the nine names in reverse declaration order, before the base's.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("actionCastCount");
				baseArr.push("remainingEnergy");
				baseArr.push("defenderHeroHealth");
				baseArr.push("triggeredMines");
				baseArr.push("buildingsHealthLeft");
				baseArr.push("squads");
				baseArr.push("damageDealt");
				baseArr.push("battleTime");
				baseArr.push("victory");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
