/*
 * Holds an ordered list of restriction checkers and evaluates a restriction record against all of
 * them. createDefault builds the standard set from a shared Context, and addChecker refuses a
 * checker already in the list. Both evaluation methods walk the list in insertion order:
 * areRestrictionsMet reports a failure as false, while ensureRestrictionsMet throws the first
 * failing checker's own exception value. The __hx_ overrides let the Haxe runtime read, set and
 * invoke members dynamically by field-name hash.
 */
#pragma warning disable 109
using haxe.lang;
namespace evtedor.modules{
	public class RestrictionsModule : global::haxe.lang.HxObject {
		
		
		public RestrictionsModule(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public RestrictionsModule() {
			global::evtedor.modules.RestrictionsModule.__hx_ctor_rambo_modules_RestrictionsModule(this);
		}
		
		
		/// <summary>
		/// Every module built through this path starts with an empty checker list. The EmptyObject
		/// constructor skips this step, so checkers stays null until it is set.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_RestrictionsModule(global::evtedor.modules.RestrictionsModule __hx_this) {
			__hx_this.checkers = new global::haxe.root.Array(new object[]{});
		}
		
		
		/// <summary>
		/// Every built-in checker except ManualRestriction reads game state through the same
		/// context. The order of these calls is the evaluation order, so ensureRestrictionsMet
		/// reports the earliest failing checker in this sequence.
		/// </summary>
		public static global::evtedor.modules.RestrictionsModule createDefault(global::evtedor.Context context) {
			global::evtedor.modules.RestrictionsModule result = new global::evtedor.modules.RestrictionsModule();
			result.addChecker(new global::evtedor.modules.restrictions.BuildingsRestriction(context));
			result.addChecker(new global::evtedor.modules.restrictions.CaptureCellRestriction(context));
			result.addChecker(new global::evtedor.modules.restrictions.HeroLevelRestriction(context));
			result.addChecker(new global::evtedor.modules.restrictions.OpenCellRestriction(context));
			result.addChecker(new global::evtedor.modules.restrictions.PlayerLevelRestriction(context));
			result.addChecker(new global::evtedor.modules.restrictions.TutorialStageDoneRestriction(context));
			result.addChecker(new global::evtedor.modules.restrictions.ManualRestriction());
			return result;
		}
		
		
		public virtual void addChecker(global::evtedor.modules.restrictions.RestrictionChecker r) {
			// The duplicate check uses indexOf on the current list. Adding the same checker a
			// second time throws a HaxeException whose message includes Std.string of the checker.
			if ((this.checkers.indexOf(r, default(object)) > -1)) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Рестрикшн чекер ", global::haxe.root.Std.@string(r)), " уже добавлен"));
			}
			
			this.checkers.push(r);
		}
		
		
		/// <summary>
		/// Stops at the first checker whose passes returns false. An empty list yields true. The
		/// index++ inside __get is what advances the loop.
		/// </summary>
		public virtual bool areRestrictionsMet(object r) {
			int index = 0;
			global::haxe.root.Array list = this.checkers;
			while ((index < list.length)) {
				if ((!(((global::evtedor.modules.restrictions.RestrictionChecker) (list.__get(index++)) ).passes(r)))) {
					return false;
				}
				
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Walks the list the same way as areRestrictionsMet, but throws the failing checker's
		/// getException(r) value, wrapped in a HaxeException, instead of returning false. If it
		/// returns at all, it returns true.
		/// </summary>
		public virtual bool ensureRestrictionsMet(object r) {
			int index = 0;
			global::haxe.root.Array list = this.checkers;
			while ((index < list.length)) {
				global::evtedor.modules.restrictions.RestrictionChecker checker = ((global::evtedor.modules.restrictions.RestrictionChecker) (list.__get(index++)) );
				if ((!(checker.passes(r)))) {
					throw global::haxe.lang.HaxeException.wrap(checker.getException(r));
				}
				
			}
			
			return true;
		}
		
		
		/// <summary>
		/// checkers is the only field this class makes writable by hash; any other field goes to
		/// HxObject.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 754457502:{
					this.checkers = ((global::haxe.root.Array) (value) );
					return value;
				}
				
				
				default:{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 607808855:{
					return new global::haxe.lang.Closure(this, "ensureRestrictionsMet", 607808855);
				}
				
				
				case 1470987649:{
					return new global::haxe.lang.Closure(this, "areRestrictionsMet", 1470987649);
				}
				
				
				case 2058280724:{
					return new global::haxe.lang.Closure(this, "addChecker", 2058280724);
				}
				
				
				case 754457502:{
					return this.checkers;
				}
				
				
				default:{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// addChecker returns nothing, so its case breaks out of the switch and the call yields
		/// null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 607808855:{
					return this.ensureRestrictionsMet(dynargs[0]);
				}
				
				
				case 1470987649:{
					return this.areRestrictionsMet(dynargs[0]);
				}
				
				
				case 2058280724:{
					this.addChecker(((global::evtedor.modules.restrictions.RestrictionChecker) (dynargs[0]) ));
					break;
				}
				
				
				default:{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("checkers");
			base.__hx_getFields(baseArr);
		}
		
		
		/// <summary>
		/// Checkers are stored in the order they were added, and that order is the order in which
		/// they are evaluated.
		/// </summary>
		public global::haxe.root.Array checkers;
		
	}
}
