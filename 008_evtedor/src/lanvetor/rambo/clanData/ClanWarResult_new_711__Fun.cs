/*
 * Adapts a one-argument Haxe function call into a DispatchingDictionary<string, int, int?> built
 * around the given value. The invoke override takes the argument from the runtime's
 * float-or-object pair and passes it to Delegate. Delegate gets a key validator from
 * ClanWarResult_new_711__Fun_1 and a type validator from ClanWarResult_new_711__Fun_0. It caches
 * each in that class's static __hx_current, so later calls reuse the same instances.
 */
using System;

namespace lanvetor.rambo.clanData {
	public class ClanWarResult_new_711__Fun : global::haxe.lang.Function {
		
		public static global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun __hx_current;
		
		/// <summary>
		/// The 0 passed to the base goes with overriding the object-returning __hx_invoke1_o, while
		/// the _0 class passes 1 and overrides the double-returning slot.
		/// </summary>
		public ClanWarResult_new_711__Fun() : base(1, 0) {
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// A numeric argument arrives in the float slot with the object slot set to
			// Runtime.undefined; for example, a call with 3.0 and undefined boxes 3.0 as v1, and
			// any other call uses the object slot as it is.
			object v1 = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			return this.Delegate(v1);
		}
		
		
		public global::lanvetor.DispatchingDictionary<string, int, int?> Delegate(object v1) {
			global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_1 __fn__keyValidator = default(global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_1);
			// The first call creates and stores each validator, and every later call returns the
			// stored one.
			if (global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_1.__hx_current != null) {
				__fn__keyValidator = ((global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_1) (global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_1.__hx_current) );
			}
			else {
				__fn__keyValidator = ((global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_1) (new global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_1()) );
				global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_1.__hx_current = __fn__keyValidator;
			}
			global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_0 __fn__typeValidator = default(global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_0);
			if (global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_0.__hx_current != null) {
				__fn__typeValidator = ((global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_0) (global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_0.__hx_current) );
			}
			else {
				__fn__typeValidator = ((global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_0) (new global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_0()) );
				global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_0.__hx_current = __fn__typeValidator;
			}
			// v1 goes to the dictionary unchanged as its source data, next to the two validator
			// delegates.
			return new global::lanvetor.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>(__fn__keyValidator.Delegate), new global::System.Func<object, int>(((global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_0) (__fn__typeValidator) ).Delegate), ((object) (v1) ));
		}
		
	}
}
