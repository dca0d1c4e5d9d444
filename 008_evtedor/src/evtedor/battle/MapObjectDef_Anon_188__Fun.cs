/*
 * Constructor function registered under "MachineGun" in MapObjectDef.ctorMap. It builds a
 * MachineGun entity from a definition, an ObjectState and an id, through the one shared instance
 * stored in __hx_current.
 */
using haxe.lang;
using evtedor.battle.entities;
using evtedor.battle.entities.objects;

namespace evtedor.battle
{
	public class MapObjectDef_Anon_188__Fun : global::haxe.lang.Function
	{
		public MapObjectDef_Anon_188__Fun() : base(3, 0)
		{
		}
		
		
		public static global::evtedor.battle.MapObjectDef_Anon_188__Fun __hx_current;
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			// The cast requires a MapObjectDef; a number in this position would fail with an
			// invalid cast.
			global::evtedor.battle.MapObjectDef o = ((global::evtedor.battle.MapObjectDef) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (((double) (__fn_float1) ))) : __fn_dyn1) );
			global::evtedor.battle.ObjectState state1 = ((global::evtedor.battle.ObjectState) (__fn_dyn2 == global::haxe.lang.Runtime.undefined ? ((object) (((double) (__fn_float2) ))) : __fn_dyn2) );
			int id = ( __fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((int) (__fn_float3) ) : global::haxe.lang.Runtime.toInt(__fn_dyn3) );
			return ((object) (new global::evtedor.battle.entities.objects.MachineGun(o, state1, id)) );
		}
		
	}

}
