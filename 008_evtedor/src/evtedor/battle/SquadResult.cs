/*
 * Builds an attacking squad's end-of-battle record from a live Squad in one pass of the
 * constructor, then serves its fields to dynamic access. The constructor reads the squad's
 * deployment flag, replay icon id, dead-unit count, hero death cell, and its starting and current
 * healths. Current unit healths come out of an IntMap and are then padded from the starting
 * healths. After construction the other methods only read or overwrite the record's fields.
 */
namespace evtedor.battle {
	/// <summary>
	/// How one attacking squad came out of the battle. Healths are the units' hit points at the
	/// start and at the end; savedHeroHealth is -1 when the hero never took part.
	/// </summary>
	public class SquadResult : global::haxe.lang.HxObject {
		public SquadResult(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SquadResult(global::evtedor.battle.Squad squad) {
			global::evtedor.battle.SquadResult.__hx_ctor_rambo_battle_SquadResult(this, squad);
		}
		
		
		/// <summary>
		/// Regular units that never landed keep their starting health, so only the deployed ones
		/// count as lost.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_SquadResult(global::evtedor.battle.SquadResult __hx_this, global::evtedor.battle.Squad squad) {
			__hx_this.deployed = squad.deployed;
			__hx_this.replayIconId = squad.unitsDef.replayIconId;
			// A fresh SquadLosses is made for each result from the squad's dead count and hero
			// death cell.
			__hx_this.losses = new global::evtedor.battle.SquadLosses(squad.deadUnitsCount, squad.heroDiedAt);
			__hx_this.initialHeroHealth = squad.initialHeroHealth;
			__hx_this.initialUnitHealths = squad.initialUnitHealths;
			__hx_this.savedHeroHealth = squad.heroHealth;
			// The list starts empty, so its length after the loop equals the number of entries the
			// IntMap held.
			__hx_this.savedUnitHealthes = new global::haxe.root.Array(new object[]{});
			// Values are taken in the IntMap's own iteration order, one per entry, and the keys
			// are dropped.
			object healthes = new global::haxe.ds._IntMap.IntMapValueIterator(((global::haxe.ds.IntMap) (squad.unitHealthes) ));
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(healthes, "hasNext", 407283053, null))) {
				__hx_this.savedUnitHealthes.push(global::haxe.lang.Runtime.callField(healthes, "next", 1224901875, null));
			}
			
			// Padding starts at the number of entries taken from the map. With 5 starting healths
			// and 3 map entries, indices 3 and 4 of initialUnitHealths are appended, giving 5 in
			// all. With 5 or more entries, nothing is added.
			int i = __hx_this.savedUnitHealthes.length;
			while (( i < __hx_this.initialUnitHealths.length )) {
				__hx_this.savedUnitHealthes.push(__hx_this.initialUnitHealths.__get(i++));
			}
		}
		
		
		public bool deployed;
		
		public string replayIconId;
		
		public global::evtedor.battle.SquadLosses losses;
		
		public int initialHeroHealth;
		
		public global::haxe.root.Array initialUnitHealths;
		
		public int savedHeroHealth;
		
		public global::haxe.root.Array savedUnitHealthes;
		
		/// <summary>
		/// Only the two int health fields accept double writes; 812.6 stores 812 and returns 812.6.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 30567898:
						this.initialHeroHealth = ((int) (@value) );
						return @value;
					case 518482333:
						this.savedHeroHealth = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Reference fields are cast directly, so a boxed value of another type throws
		/// InvalidCastException, while null is stored as null.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 10901062:
						this.deployed = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					case 194603579:
						this.replayIconId = global::haxe.lang.Runtime.toString(@value);
						return @value;
					case 1684046097:
						this.losses = ((global::evtedor.battle.SquadLosses) (@value));
						return @value;
					case 30567898:
						this.initialHeroHealth = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 397861903:
						this.initialUnitHealths = ((global::haxe.root.Array) (@value));
						return @value;
					case 518482333:
						this.savedHeroHealth = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1903054805:
						this.savedUnitHealthes = ((global::haxe.root.Array) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 10901062:
						return this.deployed;
					case 194603579:
						return this.replayIconId;
					case 1684046097:
						return this.losses;
					case 30567898:
						return this.initialHeroHealth;
					case 397861903:
						return this.initialUnitHealths;
					case 518482333:
						return this.savedHeroHealth;
					case 1903054805:
						return this.savedUnitHealthes;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 30567898:
						return (double) this.initialHeroHealth;
					case 518482333:
						return (double) this.savedHeroHealth;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("savedUnitHealthes");
				baseArr.push("savedHeroHealth");
				baseArr.push("initialUnitHealths");
				baseArr.push("initialHeroHealth");
				baseArr.push("losses");
				baseArr.push("replayIconId");
				baseArr.push("deployed");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
