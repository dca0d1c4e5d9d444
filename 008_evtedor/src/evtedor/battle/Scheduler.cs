/*
 * Keeps battle callbacks in a list sorted by due time and runs them as battle time advances.
 * addTimeout puts each new event after every event due at the same or an earlier time, so the list
 * stays sorted. clearTimeout takes an event out of the list before it can run. update keeps taking
 * the head event while it is due and invokes it. The remaining overrides let the haxe runtime
 * read, write and call these members by field name hash.
 */
namespace evtedor.battle {
	/// <summary>
	/// Runs functions at given battle times. Events due at the same time run in the order they
	/// were added; an event added while update runs, due at or before the time being reached,
	/// runs in that same update.
	/// </summary>
	public class Scheduler : global::haxe.lang.HxObject {
		public Scheduler(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public Scheduler() {
			// Starts with an empty list and a zero counter; the EmptyObject overload leaves both
			// fields at their defaults.
			global::evtedor.battle.Scheduler.__hx_ctor_evtedor_battle_Scheduler(this);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_Scheduler(global::evtedor.battle.Scheduler __hx_this) {
			__hx_this.events = new global::haxe.root.Array(new object[]{});
			__hx_this.nextSeq = 0;
		}
		
		
		/// <summary>
		/// Pending events, earliest first.
		/// </summary>
		public global::haxe.root.Array events;
		
		/// <summary>
		/// Stamped on each new event and then incremented, so every event gets a distinct,
		/// increasing number, including events later cleared.
		/// </summary>
		public int nextSeq;
		
		public virtual global::evtedor.battle._Scheduler.TimeoutEvent addTimeout(int at, global::haxe.lang.Function fn) {
			global::evtedor.battle._Scheduler.TimeoutEvent e = new global::evtedor.battle._Scheduler.TimeoutEvent(at, this.nextSeq++, fn);
			// Binary search for the first event due later than this one, so equal times keep
			// their insertion order.
			int lo = 0;
			int hi = this.events.length;
			while (( lo < hi )) {
				// Example: with due times [100, 200, 200, 300] and a new time of 200, mid 2 holds
				// 200 so lo becomes 3; mid 3 holds 300 so hi becomes 3; the event goes in at index
				// 3, after both 200s.
				int mid = ( ( lo + hi ) >> 1 );
				if (( ((global::evtedor.battle._Scheduler.TimeoutEvent) (this.events.__get(mid)) ).at <= at )) {
					lo = ( mid + 1 );
				}
				else {
					hi = mid;
				}
				
			}
			
			// Inserting shifts every later entry up by one place.
			this.events.insert(lo, e);
			return e;
		}
		
		
		/// <summary>
		/// The same with a C# callback, as Mine, Mortar and RocketLauncher pass it.
		/// </summary>
		public global::evtedor.battle._Scheduler.TimeoutEvent addTimeout(int at, global::System.Action fn) {
			return this.addTimeout(at, new global::evtedor.battle._Scheduler.TimeoutEvent_Action__Fun(fn));
		}
		
		
		/// <summary>
		/// A cleared or already fired event is ignored.
		/// </summary>
		public virtual void clearTimeout(global::evtedor.battle._Scheduler.TimeoutEvent e) {
			if (( e == null )) {
				return;
			}
			
			// The flag stays on the event object for anyone holding it. remove has no effect if
			// the event has already left the list by firing.
			e.cancelled = true;
			this.events.remove(e);
		}
		
		
		public virtual void update(int time) {
			// The comparison is inclusive, so an event due exactly at time runs. Overdue events
			// also run, in list order.
			while (( ( this.events.length > 0 ) && ( ((global::evtedor.battle._Scheduler.TimeoutEvent) (this.events.__get(0)) ).at <= time ) )) {
				// The event leaves the list before its callback runs. If the callback throws, the
				// loop stops and later events stay pending.
				global::evtedor.battle._Scheduler.TimeoutEvent e = ((global::evtedor.battle._Scheduler.TimeoutEvent) (this.events.shift()) );
				e.fn.__hx_invoke0_o();
			}
			
		}
		
		
		/// <summary>
		/// Only nextSeq is stored as a number; other fields go to the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 625354860:
						this.nextSeq = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 376065817:
						this.events = ((global::haxe.root.Array) (@value));
						return @value;
					case 625354860:
						this.nextSeq = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// The three methods come back as closures bound to this scheduler; unknown hashes go to
		/// the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1082214016:
						return new global::haxe.lang.Closure(this, "addTimeout", 1082214016);
					case 880135316:
						return new global::haxe.lang.Closure(this, "clearTimeout", 880135316);
					case 117802505:
						return new global::haxe.lang.Closure(this, "update", 117802505);
					case 376065817:
						return this.events;
					case 625354860:
						return this.nextSeq;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 625354860:
						return (double) this.nextSeq;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// clearTimeout and update give back null; addTimeout gives back the new event.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1082214016:
						return this.addTimeout(global::haxe.lang.Runtime.toInt(dynargs[0]), ((global::haxe.lang.Function) (dynargs[1])));
					case 880135316:
						this.clearTimeout(((global::evtedor.battle._Scheduler.TimeoutEvent) (dynargs[0])));
						break;
					case 117802505:
						this.update(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		/// <summary>
		/// Adds this class's two field names ahead of those from the base class.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("nextSeq");
				baseArr.push("events");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
