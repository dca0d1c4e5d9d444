/*
 * Constructor function registered under "Turret" in MapObjectDef.ctorMap. It turns a definition,
 * an ObjectState and an id into a new Turret entity, using the single shared instance kept in
 * __hx_current.
 */
using haxe.lang;
using evtedor.battle.entities;
using evtedor.battle.entities.objects;

namespace evtedor.battle
{
	public class MapObjectDef_Anon_187__Fun : global::haxe.lang.Function
	{
		public MapObjectDef_Anon_187__Fun() : base(3, 0)
		{
		}
		
		
		public static global::evtedor.battle.MapObjectDef_Anon_187__Fun __hx_current;
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			global::evtedor.battle.MapObjectDef o = ((global::evtedor.battle.MapObjectDef) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (((double) (__fn_float1) ))) : __fn_dyn1) );
			global::evtedor.battle.ObjectState state1 = ((global::evtedor.battle.ObjectState) (__fn_dyn2 == global::haxe.lang.Runtime.undefined ? ((object) (((double) (__fn_float2) ))) : __fn_dyn2) );
			// createInstance sends the id as a double with an undefined dynamic slot, so this
			// branch casts it back to int.
			int id = ( __fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((int) (__fn_float3) ) : global::haxe.lang.Runtime.toInt(__fn_dyn3) );
			return ((object) (new global::evtedor.battle.entities.objects.Turret(o, state1, id)) );
		}
		
	}

}
