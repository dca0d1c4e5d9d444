/*
 * Holds one squad's buffered entry. The constructor reads a hero id and a unit definition id from
 * a dynamic dictionary under the two static keys. Three checks then derive from those whether the
 * squad has units, a hero, or both. The remaining overrides let the dynamic runtime get, set,
 * invoke and list these members by name hash.
 */
using System;
using haxe.lang;
namespace evtedor{
	public class SquadBuffer : haxe.lang.HxObject {
		/// <summary>
		/// Runs before the class is first used, so the constructor's lookups always see both keys.
		/// </summary>
		static SquadBuffer() {
			global::evtedor.SquadBuffer.unitDefIdKey = "unitDefId";
			global::evtedor.SquadBuffer.heroIdKey = "heroId";
		}
		
		public SquadBuffer(haxe.lang.EmptyObject empty){
		}
		
		public SquadBuffer(int squadId, object bufferDictionary) {
			global::evtedor.SquadBuffer.__hx_ctor_rambo_SquadBuffer(this, squadId, bufferDictionary);
		}
		
		
		public static  string unitDefIdKey;
		
		public static  string heroIdKey;
		
		/// <summary>
		/// heroId is parsed to an integer and kept boxed, so null can mean no hero, while unitDefId
		/// is kept as text. For example, a dictionary with heroId "12" and unitDefId "a1" gives
		/// heroId 12 and unitDefId "a1".
		/// </summary>
		protected static   void __hx_ctor_rambo_SquadBuffer(global::evtedor.SquadBuffer __hx_this, int squadId, object bufferDictionary) {
			__hx_this.squadId = squadId;
			{
				object value = ((object) (global::haxe.root.Reflect.field(bufferDictionary, global::evtedor.SquadBuffer.heroIdKey)) );
				__hx_this.heroId = ((global::haxe.root.Std.parseInt(global::haxe.lang.Runtime.toString(value))) );
			}
			
			{
				object value1 = ((object) (global::haxe.root.Reflect.field(bufferDictionary, global::evtedor.SquadBuffer.unitDefIdKey)) );
				__hx_this.unitDefId = global::haxe.lang.Runtime.toString(value1);
			}
			
		}
		
		
		public  int squadId;
		
		public  object heroId;
		
		public  string unitDefId;
		
		/// <summary>
		/// Only the presence of a unit definition id counts here; no unit number is checked.
		/// </summary>
		public virtual   bool get_hasUnits() {
			return ( this.unitDefId != default(string) );
		}
		
		
		public virtual   bool get_hasHero() {
			return ( this.heroId != default(object) );
		}
		
		
		/// <summary>
		/// hasHero is consulted only when hasUnits is true.
		/// </summary>
		public virtual   bool get_isStaffed() {
			if (this.get_hasUnits()) {
				return this.get_hasHero();
			}
			 else {
				return false;
			}
			
		}
		
		
		/// <summary>
		/// Only heroId and squadId accept doubles here. squadId is truncated by the int cast, so
		/// 3.9 becomes 3, while heroId keeps the boxed double.
		/// </summary>
		public override   double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			switch (hash) {
				case 138734197:
				{
					this.heroId = ((object) (@value) );
					return @value;
				}
				
				
				case 2059653429:
				{
					this.squadId = ((int) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// unitDefId and squadId are converted through the runtime, while heroId is stored exactly
		/// as given.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			switch (hash) {
				case 1443183580:
				{
					this.unitDefId = global::haxe.lang.Runtime.toString(@value);
					return @value;
				}
				
				
				case 138734197:
				{
					this.heroId = @value;
					return @value;
				}
				
				
				case 2059653429:
				{
					this.squadId = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// The first three cases return closures bound to the get_ methods, to be called later.
		/// Three further cases call the checks now and return the boolean result.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1921272652:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("get_isStaffed"), 1921272652)) );
				}
				
				
				case 441038987:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("get_hasHero"), 441038987)) );
				}
				
				
				case 1750689726:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("get_hasUnits"), 1750689726)) );
				}
				
				
				case 824211317:
				{
					return ((object) (this.get_isStaffed()) );
				}
				
				
				case 340744308:
				{
					return ((object) (this.get_hasHero()) );
				}
				
				
				case 859812789:
				{
					return ((object) (this.get_hasUnits()) );
				}
				
				
				case 1443183580:
				{
					return ((object) (this.unitDefId) );
				}
				
				
				case 138734197:
				{
					return ((object) (this.heroId) );
				}
				
				
				case 2059653429:
				{
					return ((object) (this.squadId) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// heroId is converted to double through the runtime and squadId is widened; any other name
		/// falls to the base class.
		/// </summary>
		public override   double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 138734197:
				{
					return global::haxe.lang.Runtime.toDouble(((object) (this.heroId) ));
				}
				
				
				case 2059653429:
				{
					return ((double) (this.squadId) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		public override   object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 1921272652:
				{
					return ((object) (this.get_isStaffed()) );
				}
				
				
				case 441038987:
				{
					return ((object) (this.get_hasHero()) );
				}
				
				
				case 1750689726:
				{
					return ((object) (this.get_hasUnits()) );
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Lists the three check names as properties, then the three fields, before appending the
		/// base class's names.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			baseArr.push("isStaffed");
			baseArr.push("hasHero");
			baseArr.push("hasUnits");
			baseArr.push("unitDefId");
			baseArr.push("heroId");
			baseArr.push("squadId");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
