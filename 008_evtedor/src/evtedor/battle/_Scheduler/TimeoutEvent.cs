/*
 * Holds a pending scheduler entry, a due time, a sequence number and a callback, plus a cancelled
 * flag, and exposes them to the Haxe runtime's reflection by field hash. TimeoutEvent_Action__Fun
 * adapts a plain System.Action so it can be stored as the Haxe function fn.
 */
namespace evtedor.battle._Scheduler {
	/// <summary>
	/// One pending call of a Scheduler: fn runs at time at. seq orders events due at the same time.
	/// </summary>
	public class TimeoutEvent : global::haxe.lang.HxObject {
		/// <summary>
		/// Skips initialization: at and seq stay 0, fn null and cancelled false.
		/// </summary>
		public TimeoutEvent(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public TimeoutEvent(int at, int seq, global::haxe.lang.Function fn) {
			global::evtedor.battle._Scheduler.TimeoutEvent.__hx_ctor_evtedor_battle__Scheduler_TimeoutEvent(this, at, seq, fn);
		}
		
		
		protected static void __hx_ctor_evtedor_battle__Scheduler_TimeoutEvent(global::evtedor.battle._Scheduler.TimeoutEvent __hx_this, int at, int seq, global::haxe.lang.Function fn) {
			__hx_this.at = at;
			__hx_this.seq = seq;
			__hx_this.fn = fn;
			// Every new event starts with cancelled false.
			__hx_this.cancelled = false;
		}
		
		
		public int at;
		
		public int seq;
		
		public global::haxe.lang.Function fn;
		
		public bool cancelled;
		
		/// <summary>
		/// Only at and seq are numeric, so fn and cancelled written as double go to the base class;
		/// a double is truncated toward zero when stored.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 21747:
						this.at = ((int) (@value) );
						return @value;
					case 5741471:
						this.seq = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// The object path covers all four fields; a value that is not a Function throws at the
		/// cast for fn.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 21747:
						this.at = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 5741471:
						this.seq = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 22856:
						this.fn = ((global::haxe.lang.Function) (@value));
						return @value;
					case 573867665:
						this.cancelled = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 21747:
						return this.at;
					case 5741471:
						return this.seq;
					case 22856:
						return this.fn;
					case 573867665:
						return this.cancelled;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 21747:
						return (double) this.at;
					case 5741471:
						return (double) this.seq;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("cancelled");
				baseArr.push("fn");
				baseArr.push("seq");
				baseArr.push("at");
				base.__hx_getFields(baseArr);
			}
		}
	}
	
	/// <summary>
	/// Calls a C# callback as a Haxe function of no arguments.
	/// </summary>
	public class TimeoutEvent_Action__Fun : global::haxe.lang.Function {
		public TimeoutEvent_Action__Fun(global::System.Action fn) : base(0, 0) {
			this.fn = fn;
		}
		
		
		/// <summary>
		/// Only the no-argument invoke is overridden; it runs fn and then returns null, since
		/// System.Action has no result.
		/// </summary>
		public override object __hx_invoke0_o() {
			this.fn();
			return null;
		}
		
		
		/// <summary>
		/// A null fn throws a NullReferenceException when the wrapper is invoked.
		/// </summary>
		public global::System.Action fn;
		
	}
}
