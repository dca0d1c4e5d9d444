namespace evtedor.modules
{
	/// <summary>
	/// Called with (skillId, slotLevel) for each skill of a hero placed on the primary map. Every
	/// safeboxIncrease effect of the skill raises the share of resources a raid leaves: for its
	/// resourceId in deltas, or for every resource through protection when it names none. Level -1
	/// is the hero's own or rare skill, which scales by fusionCounter; a slot skill scales by its
	/// slot level.
	/// </summary>
	public class MapModule_applyPlundering_377__Fun : haxe.lang.Function
	{
		public MapModule_applyPlundering_377__Fun(object deltas, double[] protection, object hero, global::evtedor.modules.MapModule _gthis) : base(2, 0)
		{
			this.deltas = deltas;
			this.protection = protection;
			this.hero = hero;
			this._gthis = _gthis;
		}


		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			int slotLevel = ( (__fn_dyn2 == global::haxe.lang.Runtime.undefined) ? ((int) (__fn_float2) ) : global::haxe.lang.Runtime.toInt(__fn_dyn2) );
			string skillId = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(__fn_float1) : global::haxe.lang.Runtime.toString(__fn_dyn1) );
			haxe.root.Array effects = ((haxe.root.Array) (this._gthis.context.defs._get(new haxe.root.Array(new object[]{"heroSkills", skillId, "effects"}))) );
			if (( effects == default(haxe.root.Array) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:378: characters 31-83)");
			}
			
			int index = 0;
			while (( index < effects.length )) {
				object effect = effects.__get(index);
				index++;
				if (( global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(effect).__get(0)) != "safeboxIncrease" )) {
					continue;
				}
				
				object increase = global::haxe.lang.Runtime.getField(effect, "safeboxIncrease", 741397696, true);
				int level = ( (slotLevel == -1) ? ((int) (global::haxe.lang.Runtime.getField_f(this.hero, "fusionCounter", 245947224, true)) ) : slotLevel );
				haxe.root.Array values = ( (slotLevel == -1) ? ((haxe.root.Array) (global::haxe.lang.Runtime.getField(increase, "fuseMultiplier", 1251020418, true)) ) : ((haxe.root.Array) (global::haxe.lang.Runtime.getField(increase, "slotLevelMultipliers", 815327436, true)) ) );
				double delta = global::haxe.lang.Runtime.toDouble(values.__get(( (level >= values.length) ? (values.length - 1) : level )));
				string resourceId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(increase, "resourceId", 1091300425, true));
				if (( resourceId == default(string) )) {
					this.protection[0] += delta;
				}
				else {
					double previous = ( global::haxe.root.Reflect.hasField(this.deltas, resourceId) ? global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(this.deltas, resourceId)) : 0.0 );
					global::haxe.root.Reflect.setField(this.deltas, resourceId, ((object) (( previous + delta )) ));
				}
				
			}
			
			return default(object);
		}
		
		
		public object deltas;
		
		public double[] protection;
		
		public object hero;
		
		public global::evtedor.modules.MapModule _gthis;
		
	}
}
