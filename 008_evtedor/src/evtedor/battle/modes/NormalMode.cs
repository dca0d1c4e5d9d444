/*
 * Runs the standard battle rules against the shared State.instance. update, called with the
 * current time, starts the clock once time reaches MAX_START_DELAY, but executingAction can start
 * it earlier, and whichever runs first wins because both write startTime only while it is still
 * negative. Once MAX_DURATION has passed from that start, update calls loseBattle. squadKilled and
 * hqDestroyed turn squad and HQ events into a loss or a win, and battleEnding then carries out the
 * result. The __hx_ methods let the Haxe runtime read, write and call these members by field hash.
 */
namespace evtedor.battle.modes {
	/// <summary>
	/// The usual battle: the clock starts with the first action, or MAX_START_DELAY after the
	/// start, and the attacker loses MAX_DURATION later. Taking the HQ wins and brings down the
	/// rest of the base; losing every squad loses.
	/// </summary>
	public class NormalMode : global::evtedor.battle.modes.Mode {
		/// <summary>
		/// Runs no setup of its own, so startTime keeps the C# default of 0 rather than -1 unless
		/// something sets it later.
		/// </summary>
		public NormalMode(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public NormalMode() : base(global::haxe.lang.EmptyObject.EMPTY) {
			// Setup lives in the static helper, which the EmptyObject constructor does not call.
			global::evtedor.battle.modes.NormalMode.__hx_ctor_evtedor_battle_modes_NormalMode(this);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_modes_NormalMode(global::evtedor.battle.modes.NormalMode __hx_this) {
			// -1 marks a clock that has not started. update and executingAction both test for a
			// negative value before writing startTime.
			__hx_this.startTime = -1;
			global::evtedor.battle.modes.Mode.__hx_ctor_evtedor_battle_modes_Mode(__hx_this);
		}
		
		
		/// <summary>
		/// When the clock started, -1 before.
		/// </summary>
		public int startTime;
		
		public override int getStartTime() {
			return this.startTime;
		}
		
		
		public override void update(int time) {
			// Starts the clock at the delay only if no action has started it yet. The first update
			// whose time is at or past MAX_START_DELAY records that time, even if it lands after
			// the delay.
			if (( ( this.startTime < 0 ) && ( time >= global::evtedor.battle.Defs.MAX_START_DELAY ) )) {
				this.startTime = time;
			}
			
			// For example, with startTime 5000 and MAX_DURATION 60000, the first update at time
			// 65000 or later calls loseBattle. The atEndBattle check stops further calls while it
			// is true.
			if (( ( ( this.startTime >= 0 ) && ( time >= ( this.startTime + global::evtedor.battle.Defs.MAX_DURATION ) ) ) && ! (global::evtedor.battle.State.instance.atEndBattle()) )) {
				global::evtedor.battle.State.instance.loseBattle();
			}
			
		}
		
		
		public override void executingAction(int time) {
			// Only the first action starts the clock. Later actions, or a clock update has already
			// started, leave startTime unchanged.
			if (( this.startTime < 0 )) {
				this.startTime = time;
			}
			
		}
		
		
		/// <summary>
		/// The battle is lost once every squad is dead or back home.
		/// </summary>
		public override void squadKilled() {
			global::haxe.root.Array squads = global::evtedor.battle.State.instance.squads;
			int i = 0;
			// Any squad not yet done ends the check without a result. With no squads at all, the
			// loop never runs and the battle is lost at once.
			while (( i < squads.length )) {
				if (! (((global::evtedor.battle.Squad) (squads.__get(i++)) ).done) ) {
					return;
				}
				
			}
			
			global::evtedor.battle.State.instance.loseBattle();
		}
		
		
		public override void hqDestroyed() {
			// Wins at once, whatever squads are left.
			global::evtedor.battle.State.instance.winBattle();
		}
		
		
		/// <summary>
		/// A victory waits for the rest of the base to fall, one building after another. A defeat
		/// that kills the squads on losing takes every attacker still standing.
		/// </summary>
		public override int battleEnding(bool victory) {
			if (victory) {
				// On victory the int returned is whatever chainDestroyBuildings gives, and the
				// kill step below is skipped.
				return global::evtedor.battle.State.instance.chainDestroyBuildings();
			}
			
			global::evtedor.battle.State state = global::evtedor.battle.State.instance;
			// Kills the remaining attackers only when the state asks for it and endTimeout is
			// still null.
			if (( state.killSquadsOnLose && ( state.endTimeout == null ) )) {
				global::evtedor.battle.UnitCollection attackers = state.attackers;
				// count is read once, so the loop visits the units that were present when it
				// started.
				int count = attackers.count;
				int i = 0;
				while (( i < count )) {
					global::evtedor.battle.entities.Unit unit = attackers.units[i++];
					// Units at zero health or below are skipped. Each other unit gets a change
					// equal to its negative health, applied through changeHealth rather than by
					// writing health directly.
					if (( unit.health > 0 )) {
						unit.changeHealth(-unit.health);
					}
					
				}
				
			}
			
			// A defeat always returns 0, whether or not any attackers were killed.
			return 0;
		}
		
		
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 99632527:
						// The C# cast truncates toward zero, so 12.9 stores 12.
						this.startTime = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 99632527:
						// A boxed value goes through Runtime.toInt instead of a cast.
						this.startTime = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 356966937:
						// Method names yield a Closure bound to this instance, startTime yields
						// its current value, and any other hash falls through to Mode.
						return new global::haxe.lang.Closure(this, "getStartTime", 356966937);
					case 117802505:
						return new global::haxe.lang.Closure(this, "update", 117802505);
					case 546434056:
						return new global::haxe.lang.Closure(this, "executingAction", 546434056);
					case 1361708503:
						return new global::haxe.lang.Closure(this, "squadKilled", 1361708503);
					case 1362400144:
						return new global::haxe.lang.Closure(this, "hqDestroyed", 1362400144);
					case 1863161663:
						return new global::haxe.lang.Closure(this, "battleEnding", 1863161663);
					case 99632527:
						return this.startTime;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 99632527:
						return (double) this.startTime;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 356966937:
						return this.getStartTime();
					case 117802505:
						this.update(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 546434056:
						this.executingAction(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 1361708503:
						this.squadKilled();
						break;
					case 1362400144:
						this.hqDestroyed();
						break;
					case 1863161663:
						return this.battleEnding(global::haxe.lang.Runtime.toBool(dynargs[0]));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				// The void methods break out to here and return null. getStartTime and
				// battleEnding return their results directly.
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				// startTime is listed before the names Mode adds.
				baseArr.push("startTime");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
