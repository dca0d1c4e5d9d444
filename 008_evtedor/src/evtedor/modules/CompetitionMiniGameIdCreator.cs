/*
 * Builds a text id for a mini game from a competition id and a start time, through the
 * IMiniGameIdCreator interface. The constructor that takes both values stores them in the public
 * fields, and createId joins them on each call, so changing either field changes later ids. The
 * overrides below give the haxe.lang runtime access by name and hash to the two fields and to
 * createId, and pass any other field on to the base class.
 */
using haxe.lang;
namespace evtedor.modules{
	public class CompetitionMiniGameIdCreator : HxObject, IMiniGameIdCreator {
		/// <summary>
		/// Sets no fields, so competitionId stays null and startTime stays 0 until they are
		/// assigned directly or through __hx_setField.
		/// </summary>
		public    CompetitionMiniGameIdCreator(EmptyObject empty) {
		}
		
		
		public    CompetitionMiniGameIdCreator(string competitionId, double startTime) {
			CompetitionMiniGameIdCreator.__hx_ctor_evtedor_modules_CompetitionMiniGameIdCreator(this, competitionId, startTime);
		}
		
		
		protected static   void __hx_ctor_evtedor_modules_CompetitionMiniGameIdCreator(global::evtedor.modules.CompetitionMiniGameIdCreator __hx_this, string competitionId, double startTime) {
			__hx_this.competitionId = competitionId;
			__hx_this.startTime = startTime;
		}
		
		
		public  string competitionId;
		
		public  double startTime;
		
		/// <summary>
		/// Joins the two fields with an underscore. For example, with competitionId "cup" and a
		/// startTime that Runtime.toString renders as "1500", the result is "cup_1500".
		/// </summary>
		public virtual   string createId() {
			return global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(string.Empty, this.competitionId), "_"), global::haxe.lang.Runtime.toString(this.startTime));
		}
		
		
		/// <summary>
		/// Handles only the double-typed startTime. Any other hash, including the one for the
		/// string field competitionId, goes to the base class.
		/// </summary>
		public override   double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			switch (hash) {
				case 99632527:
				{
					#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					this.startTime = @value;
					#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					return @value;
				}
				
				
				default:
				{
					#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
				
			}
			#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
		}
		
		
		public override   object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			switch (hash) {
				case 99632527:
				{
					#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					this.startTime = ((double) (global::haxe.lang.Runtime.toDouble(@value)) );
					#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					return @value;
				}
				
				
				case 1296838778:
				{
					#line 3 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					this.competitionId = global::haxe.lang.Runtime.toString(@value);
					#line 3 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					return @value;
				}
				
				
				default:
				{
					#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
			#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 99632527:
				{
					#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					return this.startTime;
				}
				
				
				case 1296838778:
				{
					#line 3 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					return this.competitionId;
				}
				
				
				case 737435127:
				{
					#line 7 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					// Returns a Closure bound to this instance, so a caller can keep createId and
					// invoke it later against the current field values.
					return new global::haxe.lang.Closure(this, "createId", 737435127);
				}
				
				
				default:
				{
					#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
		}
		
		
		/// <summary>
		/// Only startTime can be read as a raw double here. Every other field is looked up in the
		/// base class.
		/// </summary>
		public override   double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 99632527:
				{
					#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					return this.startTime;
				}
				
				
				default:
				{
					#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
		}
		
		
		public override   object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 737435127:
				{
					#line 7 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					// createId takes no arguments, so dynargs is not read.
					return this.createId();
				}
				
				
				default:
				{
					#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
		}
		
		
		public override   void __hx_getFields(global::haxe.root.Array baseArr) {
			#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
			// Appends this class's field names before the base class adds its own.
			baseArr.push("startTime");
			#line 3 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
			baseArr.push("competitionId");
			#line 4 "evtedor/modules/CompetitionMiniGameIdCreator.hx"
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
