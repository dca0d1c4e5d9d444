/*
 * Bundles the inputs for one battle. The initializer gives the squad, object and hero arrays and
 * the action and perk maps empty defaults, so a fresh instance has none of them rather than nulls.
 * actionCastCount and environmentalModifiers get no default and stay null until set. mapId is
 * null, and seed and energy start at zero. All twelve fields can be read and written by name. Only
 * the integers seed and energy take the double path; everything else goes through the object
 * setter and getter.
 */
namespace evtedor.battle {
	/// <summary>
	/// Everything that varies from one battle to the next: the map, the random seed, the
	/// attacker's energy, squads, action levels and perks, the defender's objects, heroes and
	/// perks, and the place's modifiers.
	/// </summary>
	public class InitState : global::haxe.lang.HxObject {
		/// <summary>
		/// Skips the initializer, so every array and map is null and killSquadsOnLose is false.
		/// </summary>
		public InitState(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public InitState() {
			global::evtedor.battle.InitState.__hx_ctor_rambo_battle_InitState(this);
		}
		
		
		/// <summary>
		/// Each array and StringMap is created new for each instance, so filling one InitState's
		/// squads or perks never shows up in another's.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_InitState(global::evtedor.battle.InitState __hx_this) {
			__hx_this.killSquadsOnLose = false;
			__hx_this.squads = new global::haxe.root.Array(new object[]{});
			__hx_this.objects = new global::haxe.root.Array(new object[]{});
			__hx_this.heroes = new global::haxe.root.Array(new object[]{});
			__hx_this.actions = new global::haxe.ds.StringMap();
			__hx_this.attackerPerks = new global::haxe.ds.StringMap();
			__hx_this.defenderPerks = new global::haxe.ds.StringMap();
		}
		
		
		public string mapId;
		
		public int seed;
		
		public int energy;
		
		public global::haxe.root.Array squads;
		
		public global::haxe.root.Array objects;
		
		public global::haxe.root.Array heroes;
		
		public global::haxe.ds.StringMap actions;
		
		/// <summary>
		/// Unlike actions and the two perk maps, this map is not created by the initializer, so it
		/// is null on a fresh instance.
		/// </summary>
		public global::haxe.ds.StringMap actionCastCount;
		
		public global::haxe.ds.StringMap attackerPerks;
		
		public global::haxe.ds.StringMap defenderPerks;
		
		/// <summary>
		/// Also left null by the initializer, so code that reads its arrays must first check that
		/// it has been assigned.
		/// </summary>
		public global::evtedor.battle.EnvironmentalModifiers environmentalModifiers;
		
		public bool killSquadsOnLose;
		
		/// <summary>
		/// The cast truncates toward zero, so writing 42.0 or 42.9 stores the same seed of 42.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1280345457:
						this.seed = ((int) (@value) );
						return @value;
					case 2067310792:
						this.energy = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Arrays, maps and environmentalModifiers are cast, so a value of the wrong type throws
		/// InvalidCastException. mapId goes through Runtime.toString and killSquadsOnLose through
		/// Runtime.toBool.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 52439447:
						this.mapId = global::haxe.lang.Runtime.toString(@value);
						return @value;
					case 1280345457:
						this.seed = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 2067310792:
						this.energy = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1492251769:
						this.squads = ((global::haxe.root.Array) (@value));
						return @value;
					case 38758612:
						this.objects = ((global::haxe.root.Array) (@value));
						return @value;
					case 138740456:
						this.heroes = ((global::haxe.root.Array) (@value));
						return @value;
					case 1731068925:
						this.actions = ((global::haxe.ds.StringMap) (@value));
						return @value;
					case 502415098:
						this.actionCastCount = ((global::haxe.ds.StringMap) (@value));
						return @value;
					case 1156406608:
						this.attackerPerks = ((global::haxe.ds.StringMap) (@value));
						return @value;
					case 821415842:
						this.defenderPerks = ((global::haxe.ds.StringMap) (@value));
						return @value;
					case 214521310:
						this.environmentalModifiers = ((global::evtedor.battle.EnvironmentalModifiers) (@value));
						return @value;
					case 303586475:
						this.killSquadsOnLose = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 52439447:
						return this.mapId;
					case 1280345457:
						return this.seed;
					case 2067310792:
						return this.energy;
					case 1492251769:
						return this.squads;
					case 38758612:
						return this.objects;
					case 138740456:
						return this.heroes;
					case 1731068925:
						return this.actions;
					case 502415098:
						return this.actionCastCount;
					case 1156406608:
						return this.attackerPerks;
					case 821415842:
						return this.defenderPerks;
					case 214521310:
						return this.environmentalModifiers;
					case 303586475:
						return this.killSquadsOnLose;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1280345457:
						return (double) this.seed;
					case 2067310792:
						return (double) this.energy;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Names are listed last-declared first, ending with mapId, and the base class then appends
		/// its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("killSquadsOnLose");
				baseArr.push("environmentalModifiers");
				baseArr.push("defenderPerks");
				baseArr.push("attackerPerks");
				baseArr.push("actionCastCount");
				baseArr.push("actions");
				baseArr.push("heroes");
				baseArr.push("objects");
				baseArr.push("squads");
				baseArr.push("energy");
				baseArr.push("seed");
				baseArr.push("mapId");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
