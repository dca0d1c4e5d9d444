/*
 * Adds up how much one hero skill raises the generation of one resource type, writing into a
 * shared one-cell total instead of returning a value. The constructor captures the running total,
 * the resource type, the hero and the owning PlayerModule. Each two-argument call then names a
 * skill id and a slot level. The call reads that skill's effect list from the module's definitions
 * and adds one multiplier for each resGenIncrease effect whose resourceId matches. The multiplier
 * comes from a per-level table that is clamped to its last entry.
 */
using System;


namespace evtedor.modules
{
	public  class PlayerModule_getHeroesResourceIncreaseMultiplier_90__Fun : haxe.lang.Function
	{
		/// <summary>
		/// The base call declares the function as taking two arguments, which arrive in
		/// __hx_invoke2_o.
		/// </summary>
		public PlayerModule_getHeroesResourceIncreaseMultiplier_90__Fun(double[] skillPower, string resourceType, object hero, evtedor.modules.PlayerModule _gthis) : 
				base(2, 0)
		{
			this.skillPower = skillPower;
			this.resourceType = resourceType;
			this.hero = hero;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// A one-cell array, so each call's additions land in storage shared with whoever passed
		/// the array in and can be read back after all calls finish.
		/// </summary>
		public double[] skillPower;
		
		public string resourceType;
		
		public object hero;
		
		public evtedor.modules.PlayerModule _gthis;
		
		/// <summary>
		/// Each argument comes as a float/dynamic pair; when the dynamic half is the runtime's
		/// undefined marker, the value travels in the float half instead.
		/// </summary>
		public override   object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			int slotLevel = ( ( __fn_dyn2 == ((object) (haxe.lang.Runtime.undefined) )? ((int) (__fn_float2) ): haxe.lang.Runtime.toInt(__fn_dyn2) ));
			
			string skillId = ( ( __fn_dyn1 == ((object) (haxe.lang.Runtime.undefined) )? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1) ));
			
			int number = 0;
			
			// A skill with no effects entry throws below rather than adding zero.
			haxe.root.Array skillEffects = ((haxe.root.Array) (((evtedor.core.DefStorage) (this._gthis.context.defs) )._get(new haxe.root.Array(new object[]{"heroSkills", skillId, "effects"}))) );
			
			haxe.root.Array effects = ((haxe.root.Array) (null) );
			if (skillEffects != null)
			{
				effects = skillEffects;
			}
			
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:91: characters 36-88)");
			}
			
			
			while (number < ((int) (effects.length) ))
			{
				object effect = ((object) (effects.__get(number++)) );
				// Only the first reflected field name of each effect is compared, so an effect is
				// recognised by its leading key alone.
				if (haxe.lang.Runtime.toString(((object) (((haxe.root.Array) (haxe.root.Reflect.fields(((object) (effect) ))) ).__get(0)) )) == "resGenIncrease")
				{
					object resGenIncrease = ((object) (haxe.lang.Runtime.getField(((object) (effect) ), "resGenIncrease", 664142578, true)) );
					
					double increase = 0.0;
					
					if (haxe.lang.Runtime.toString(((object) (haxe.lang.Runtime.getField(((object) (resGenIncrease) ), "resourceId", 1091300425, true)) )) == this.resourceType)
					{
						// A slot level of -1 switches the index to the hero's fusionCounter and
						// the table to fuseMultiplier.
						if (slotLevel == - 1)
						{
							int fusionCounters = ((int) (haxe.lang.Runtime.getField_f(this.hero, "fusionCounter", 245947224, true)) );
							
							// An index past the end clamps to the last entry: with fuseMultiplier
							// [1.1, 1.2, 1.5] and fusionCounter 5, 5 >= 3 picks 1.5, while
							// fusionCounter 1 picks 1.2.
							increase = (fusionCounters >= ((haxe.root.Array) (haxe.lang.Runtime.getField(((object) (resGenIncrease) ), "fuseMultiplier", 1251020418, true)) ).length?haxe.lang.Runtime.toDouble(((haxe.root.Array) (haxe.lang.Runtime.getField(((object) (resGenIncrease) ), "fuseMultiplier", 1251020418, true)) ).__get(((haxe.root.Array) (haxe.lang.Runtime.getField(((object) (resGenIncrease) ), "fuseMultiplier", 1251020418, true)) ).length - 1)):haxe.lang.Runtime.toDouble(((haxe.root.Array) (haxe.lang.Runtime.getField(((object) (resGenIncrease) ), "fuseMultiplier", 1251020418, true)) ).__get(fusionCounters)));
						}
						
						else
						{
							// Same clamping on slotLevelMultipliers: with [1.0, 1.3] and slotLevel
							// 4, the last entry 1.3 is used.
							increase = (slotLevel >= ((haxe.root.Array) (haxe.lang.Runtime.getField(((object) (resGenIncrease) ), "slotLevelMultipliers", 815327436, true)) ).length?haxe.lang.Runtime.toDouble(((haxe.root.Array) (haxe.lang.Runtime.getField(((object) (resGenIncrease) ), "slotLevelMultipliers", 815327436, true)) ).__get(((haxe.root.Array) (haxe.lang.Runtime.getField(((object) (resGenIncrease) ), "slotLevelMultipliers", 815327436, true)) ).length - 1)):haxe.lang.Runtime.toDouble(((haxe.root.Array) (haxe.lang.Runtime.getField(((object) (resGenIncrease) ), "slotLevelMultipliers", 815327436, true)) ).__get(slotLevel)));
						}
					
					}
					
					else
					{
						increase = 0.0;
					}
					
					this.skillPower[0] += increase;
				}
			
			}
			
			// The result travels through skillPower[0], not the return value.
			return null;
		}
		
		
	}
}
