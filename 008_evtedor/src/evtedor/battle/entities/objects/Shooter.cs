/*
 * Schedules the shots of one owner over battle time and reports each step back to it through
 * ShotHandler callbacks. The owner calls startAttacking when an attack begins, then calls update
 * with the current time as time passes. update fires every shot that has come due, in order, and
 * moves nextShot on by a burst period or a burst reload. changeShotSpeedup rescales the pending
 * wait and all later intervals, and resetNextShot restarts the cycle after a stun. Miss rolls draw
 * from the battle-wide random value in State.instance, so the order in which shooters fire shapes
 * later rolls.
 */
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Fires the shots of a unit or turret in bursts while it attacks. Intervals are divided by
	/// the shot speedup, in percent: at 200 the owner fires twice as often. Each shot misses
	/// with missChance percent.
	/// </summary>
	public class Shooter : global::haxe.lang.HxObject {
		public Shooter(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public Shooter(global::evtedor.battle.entities.objects.ShooterStats stats, global::evtedor.battle.entities.ShotHandler owner) {
			global::evtedor.battle.entities.objects.Shooter.__hx_ctor_evtedor_battle_entities_objects_Shooter(this, stats, owner);
		}
		
		
		/// <summary>
		/// Starts at speedup 100, with no misses and nextShot at 0, so an update with time 0 or
		/// later before startAttacking fires at once.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_entities_objects_Shooter(global::evtedor.battle.entities.objects.Shooter __hx_this, global::evtedor.battle.entities.objects.ShooterStats stats, global::evtedor.battle.entities.ShotHandler owner) {
			__hx_this.stats = stats;
			__hx_this.owner = owner;
			__hx_this.shotSpeedup = 100;
			__hx_this.missChance = 0;
			__hx_this.nextShot = 0;
			__hx_this.shotsFired = 0;
			__hx_this.inBurst = false;
		}
		
		
		public global::evtedor.battle.entities.objects.ShooterStats stats;
		
		public global::evtedor.battle.entities.ShotHandler owner;
		
		/// <summary>
		/// Percent; 100 leaves intervals as they are. changeShotSpeedup never sets zero or below.
		/// </summary>
		public int shotSpeedup;
		
		/// <summary>
		/// Percent from 0. At 0 the roll is skipped and the shared random value is left untouched;
		/// at 100 or more every shot misses.
		/// </summary>
		public int missChance;
		
		/// <summary>
		/// The time of the next shot.
		/// </summary>
		public int nextShot;
		
		/// <summary>
		/// Shots fired in the current burst.
		/// </summary>
		public int shotsFired;
		
		/// <summary>
		/// True from the first shot of a burst until its last shot or a reset; it keeps
		/// burstStarted and burstEnded paired for the owner.
		/// </summary>
		public bool inBurst;
		
		/// <summary>
		/// An interval taken through the speedup, at least one step of time.
		/// </summary>
		public virtual int scale(int interval) {
			// Example: interval 30 at speedup 200 gives 3000 / 200 = 15, and at 150 it gives 20 by
			// integer division. Interval 5 at speedup 1000 gives 0, which is raised to 1: with a
			// step of zero, nextShot would never pass time and the loop in update would not end.
			int scaled = ( ( interval * 100 ) / this.shotSpeedup );
			return ( (( scaled < 1 )) ? (1) : (scaled) );
		}
		
		
		/// <summary>
		/// The first shot comes shotDelay after the attack starts, at the start of a burst.
		/// </summary>
		public virtual void startAttacking(int time) {
			// shotDelay goes through the speedup too, so a sped-up owner also opens fire sooner.
			this.nextShot = ( time + this.scale(this.stats.shotDelay) );
			this.shotsFired = 0;
			this.inBurst = false;
		}
		
		
		/// <summary>
		/// After a stun the owner starts over as from a new attack, without the shots it missed.
		/// </summary>
		public virtual void resetNextShot(int time) {
			// An open burst is closed first, so the owner gets its burstEnded before the cycle
			// restarts.
			if (this.inBurst) {
				this.inBurst = false;
				this.owner.burstEnded();
			}
			
			this.startAttacking(time);
		}
		
		
		/// <summary>
		/// Fires every shot due by time.
		/// </summary>
		public virtual void update(int time) {
			// A large jump in time fires several shots in one call, each at its own scheduled
			// step. nextShot is absolute, so a late call does not push the schedule back. Example:
			// shotDelay 20, period 10, burstLength 3, burstReload 50, speedup 100 and an attack
			// started at 0 fire at 20, 30 and 40, then at 90.
			while (( this.nextShot <= time )) {
				if (! (this.inBurst) ) {
					this.inBurst = true;
					this.owner.burstStarted();
				}
				
				bool missed = false;
				if (( this.missChance > 0 )) {
					// Advances the shared battle random value; the bitmask and modulo keep it at
					// zero or above and below 233280.
					global::evtedor.battle.State.instance.random = ( ( ( ( global::evtedor.battle.State.instance.random * 9301 ) + 49297 ) & 134217727 ) % 233280 );
					// Scales the value to 0..99, so missChance 25 misses when the value lands on 0
					// to 24.
					missed = ( ( ( global::evtedor.battle.State.instance.random * 100 ) / 233280 ) < this.missChance );
				}
				
				if (missed) {
					this.owner.miss();
				}
				else {
					this.owner.shoot();
				}
				
				// afterShot runs for hits and misses alike, after shoot or miss.
				this.owner.afterShot();
				this.shotsFired++;
				// The last shot of a burst waits burstReload instead of period, and the counter
				// restarts for the next burst.
				if (( this.shotsFired >= this.stats.burstLength )) {
					this.shotsFired = 0;
					this.inBurst = false;
					this.owner.burstEnded();
					this.nextShot += this.scale(this.stats.burstReload);
				}
				else {
					this.nextShot += this.scale(this.stats.period);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Sets the speedup; the wait for the next shot shrinks or grows in step. Returns whether
		/// the speedup changed.
		/// </summary>
		public virtual bool changeShotSpeedup(int speedup, int time) {
			// Zero or less is refused, since scale divides by the speedup.
			if (( ( speedup == this.shotSpeedup ) || ( speedup <= 0 ) )) {
				return false;
			}
			
			// Only a wait that is still ahead is rescaled; a shot already due keeps its time for
			// the next update. Example: time 100, nextShot 110, speedup 100 to 200: the 10 left
			// become 10 * 100 / 200 = 5, so nextShot is 105.
			if (( this.nextShot > time )) {
				this.nextShot = ( time + ( ( ( this.nextShot - time ) * this.shotSpeedup ) / speedup ) );
			}
			
			this.shotSpeedup = speedup;
			return true;
		}
		
		
		/// <summary>
		/// Dynamic writes by field-name hash for the int fields, truncating the double; other
		/// fields fall through to the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 296252360:
						this.shotSpeedup = ((int) (@value) );
						return @value;
					case 814594576:
						this.missChance = ((int) (@value) );
						return @value;
					case 2015329165:
						this.nextShot = ((int) (@value) );
						return @value;
					case 1190471413:
						this.shotsFired = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// The object form also covers stats, owner and inBurst.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 67859999:
						this.stats = ((global::evtedor.battle.entities.objects.ShooterStats) (@value));
						return @value;
					case 947296307:
						this.owner = ((global::evtedor.battle.entities.ShotHandler) (@value));
						return @value;
					case 296252360:
						this.shotSpeedup = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 814594576:
						this.missChance = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 2015329165:
						this.nextShot = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1190471413:
						this.shotsFired = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1471056763:
						this.inBurst = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2026819210:
						return new global::haxe.lang.Closure(this, "scale", 2026819210);
					case 1604087128:
						return new global::haxe.lang.Closure(this, "startAttacking", 1604087128);
					case 683567228:
						return new global::haxe.lang.Closure(this, "resetNextShot", 683567228);
					case 117802505:
						return new global::haxe.lang.Closure(this, "update", 117802505);
					case 545263672:
						return new global::haxe.lang.Closure(this, "changeShotSpeedup", 545263672);
					case 67859999:
						return this.stats;
					case 947296307:
						return this.owner;
					case 296252360:
						return this.shotSpeedup;
					case 814594576:
						return this.missChance;
					case 2015329165:
						return this.nextShot;
					case 1190471413:
						return this.shotsFired;
					case 1471056763:
						return this.inBurst;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 296252360:
						return (double) this.shotSpeedup;
					case 814594576:
						return (double) this.missChance;
					case 2015329165:
						return (double) this.nextShot;
					case 1190471413:
						return (double) this.shotsFired;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Methods without a result break out and return null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 2026819210:
						return this.scale(global::haxe.lang.Runtime.toInt(dynargs[0]));
					case 1604087128:
						this.startAttacking(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 683567228:
						this.resetNextShot(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 117802505:
						this.update(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 545263672:
						return this.changeShotSpeedup(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		/// <summary>
		/// Lists this class's field names ahead of those of the base.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("inBurst");
				baseArr.push("shotsFired");
				baseArr.push("nextShot");
				baseArr.push("missChance");
				baseArr.push("shotSpeedup");
				baseArr.push("owner");
				baseArr.push("stats");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
