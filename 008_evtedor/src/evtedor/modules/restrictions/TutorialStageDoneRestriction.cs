/*
 * Checks a restriction record's tutorialStageDone requirement against the player's stored
 * completed stages. The stage id is looked up under self.tutorialStagesDone in the storage reached
 * through the tutorial module's context. The record passes only when that entry exists and is
 * true, and records without tutorialStageDone pass.
 */
#pragma warning disable 109
using haxe.lang;
namespace evtedor.modules.restrictions{
	public class TutorialStageDoneRestriction : global::evtedor.modules.restrictions.RestrictionCheckerBase, global::haxe.lang.IHxObject, global::evtedor.modules.restrictions.RestrictionChecker {
		
		
		public TutorialStageDoneRestriction(global::haxe.lang.EmptyObject empty):base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public TutorialStageDoneRestriction(global::evtedor.Context context):base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.modules.restrictions.TutorialStageDoneRestriction.__hx_ctor_rambo_modules_restrictions_TutorialStageDoneRestriction(this, context);
		}
		
		
		protected static void __hx_ctor_rambo_modules_restrictions_TutorialStageDoneRestriction(global::evtedor.modules.restrictions.TutorialStageDoneRestriction __hx_this, global::evtedor.Context context) {
			global::evtedor.modules.restrictions.RestrictionCheckerBase.__hx_ctor_rambo_modules_restrictions_RestrictionCheckerBase(__hx_this, context);
		}
		
		
		public virtual bool passes(object r) {
			bool result = true;
			// The check is skipped only when the converted stage id is null.
			string tutorialStageId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(r, "tutorialStageDone", 1507535586, true));
			if (( tutorialStageId != default(string) )) {
				// Storage is reached through context.modules.tutorial.context rather than through
				// this checker's own context.
				object self = global::haxe.lang.Runtime.getField(this.context.modules.tutorial.context.storage.data, "self", 1280347020, true);
				object tutorialStagesDone = ( (( self != default(object) )) ? (global::haxe.lang.Runtime.getField(self, "tutorialStagesDone", 961821781, true)) : (default(object)) );
				object stage = ( (( tutorialStagesDone != default(object) )) ? (global::haxe.root.Reflect.field(tutorialStagesDone, tutorialStageId)) : (default(object)) );
				// Unlike the hero check, a missing self, a missing tutorialStagesDone map or a
				// missing stage entry makes this check return false rather than throw. An entry
				// set to false also fails.
				result = ( (( stage != default(object) )) && (global::haxe.lang.Runtime.toBool(stage)) );
			}
			
			return result;
		}
		
		
		public virtual object getException(object r) {
			return "Не выполнен необходимый туториала";
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1492167897:{
					return new global::haxe.lang.Closure(this, "getException", 1492167897);
				}
				
				
				case 1848759167:{
					return new global::haxe.lang.Closure(this, "passes", 1848759167);
				}
				
				
				default:{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 1492167897:{
					return this.getException(dynargs[0]);
				}
				
				
				case 1848759167:{
					return this.passes(dynargs[0]);
				}
				
				
				default:{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
	}
}
