/*
 * Builds battle entities and holds per-level and per-state definition data for map objects. Each
 * of the ten callable classes takes a definition, an object state and a level id as runtime-packed
 * arguments, unpacks them the same way, and constructs one entity type. MapObjectLevelDef holds a
 * prefab name, a string-keyed state map and numeric stats; init scales and clamps those stats and
 * should run once, after they are filled. MapObjectStateDef pairs a prefab with an extra prefab.
 * Both record types switch on the field hash in overrides of the Haxe runtime accessors, so their
 * fields can be read, written and listed by hash.
 */
using System;
using haxe.lang;

namespace evtedor.battle
{
	/// <summary>
	/// Callable that builds a TeslaGun from a definition, a state and a level id; the nine classes
	/// after it follow the same pattern with a different entity type.
	/// </summary>
	public class MapObjectDef_Anon_191__Fun : global::haxe.lang.Function
	{
		
		public MapObjectDef_Anon_191__Fun() : base(3, 0)
		{
		}
		
		
		public static global::evtedor.battle.MapObjectDef_Anon_191__Fun __hx_current;
		
		/// <summary>
		/// The runtime passes each of the three arguments as a (double, object) pair: when the
		/// object half equals Runtime.undefined, the value travels in the double half instead. The
		/// first pair carries the definition, the second the state, the third the level id.
		/// </summary>
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			// A level id sent as a bare double is cast to int, which truncates toward zero (2.7
			// gives 2, -2.7 gives -2); one sent as an object goes through Runtime.toInt.
			int p_levelId = ((int) (__fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((double) (__fn_float3) ) : ((double) (global::haxe.lang.Runtime.toInt(__fn_dyn3)) )) );
			// Only the object half can supply a usable state: if it is undefined, the double is
			// boxed and the cast to ObjectState throws InvalidCastException, so callers must send
			// the state as an object.
			global::evtedor.battle.ObjectState p_state = ((global::evtedor.battle.ObjectState) (__fn_dyn2 == global::haxe.lang.Runtime.undefined ? __fn_float2 : ((object) (__fn_dyn2) )) );
			// Same rule as the state: the definition must arrive in the object half or the cast
			// fails.
			global::evtedor.battle.MapObjectDef self = ((global::evtedor.battle.MapObjectDef) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? __fn_float1 : ((object) (__fn_dyn1) )) );
			// The constructor takes the definition, state and level id in that order; the result
			// is returned as object because the runtime call signature requires it.
			return ((object) (new global::evtedor.battle.entities.objects.TeslaGun(self, p_state, p_levelId)) );
		}
		
	}
}


namespace evtedor.battle
{
	public class MapObjectDef_Anon_192__Fun : global::haxe.lang.Function
	{
		
		public MapObjectDef_Anon_192__Fun() : base(3, 0)
		{
		}
		
		
		public static global::evtedor.battle.MapObjectDef_Anon_192__Fun __hx_current;
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			int p_levelId = ((int) (__fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((double) (__fn_float3) ) : ((double) (global::haxe.lang.Runtime.toInt(__fn_dyn3)) )) );
			global::evtedor.battle.ObjectState p_state = ((global::evtedor.battle.ObjectState) (__fn_dyn2 == global::haxe.lang.Runtime.undefined ? __fn_float2 : ((object) (__fn_dyn2) )) );
			global::evtedor.battle.MapObjectDef self = ((global::evtedor.battle.MapObjectDef) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? __fn_float1 : ((object) (__fn_dyn1) )) );
			// Same unpacking as the TeslaGun builder; only the constructed type, Obstacle,
			// differs.
			return ((object) (new global::evtedor.battle.entities.Obstacle(self, p_state, p_levelId)) );
		}
		
	}
}


namespace evtedor.battle
{
	public class MapObjectDef_Anon_193__Fun : global::haxe.lang.Function
	{
		
		public MapObjectDef_Anon_193__Fun() : base(3, 0)
		{
		}
		
		
		public static global::evtedor.battle.MapObjectDef_Anon_193__Fun __hx_current;
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			int p_levelId = ((int) (__fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((double) (__fn_float3) ) : ((double) (global::haxe.lang.Runtime.toInt(__fn_dyn3)) )) );
			global::evtedor.battle.ObjectState p_state = ((global::evtedor.battle.ObjectState) (__fn_dyn2 == global::haxe.lang.Runtime.undefined ? __fn_float2 : ((object) (__fn_dyn2) )) );
			global::evtedor.battle.MapObjectDef self = ((global::evtedor.battle.MapObjectDef) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? __fn_float1 : ((object) (__fn_dyn1) )) );
			// Builds a Mine from the same three unpacked arguments.
			return ((object) (new global::evtedor.battle.entities.objects.Mine(self, p_state, p_levelId)) );
		}
		
	}
}


namespace evtedor.battle
{
	public class MapObjectDef_Anon_194__Fun : global::haxe.lang.Function
	{
		
		public MapObjectDef_Anon_194__Fun() : base(3, 0)
		{
		}
		
		
		public static global::evtedor.battle.MapObjectDef_Anon_194__Fun __hx_current;
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			int p_levelId = ((int) (__fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((double) (__fn_float3) ) : ((double) (global::haxe.lang.Runtime.toInt(__fn_dyn3)) )) );
			global::evtedor.battle.ObjectState p_state = ((global::evtedor.battle.ObjectState) (__fn_dyn2 == global::haxe.lang.Runtime.undefined ? __fn_float2 : ((object) (__fn_dyn2) )) );
			global::evtedor.battle.MapObjectDef self = ((global::evtedor.battle.MapObjectDef) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? __fn_float1 : ((object) (__fn_dyn1) )) );
			// Builds a LaserGun from the same three unpacked arguments.
			return ((object) (new global::evtedor.battle.entities.objects.LaserGun(self, p_state, p_levelId)) );
		}
		
	}
}


namespace evtedor.battle
{
	public class MapObjectDef_Anon_195__Fun : global::haxe.lang.Function
	{
		
		public MapObjectDef_Anon_195__Fun() : base(3, 0)
		{
		}
		
		
		public static global::evtedor.battle.MapObjectDef_Anon_195__Fun __hx_current;
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			int p_levelId = ((int) (__fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((double) (__fn_float3) ) : ((double) (global::haxe.lang.Runtime.toInt(__fn_dyn3)) )) );
			global::evtedor.battle.ObjectState p_state = ((global::evtedor.battle.ObjectState) (__fn_dyn2 == global::haxe.lang.Runtime.undefined ? __fn_float2 : ((object) (__fn_dyn2) )) );
			global::evtedor.battle.MapObjectDef self = ((global::evtedor.battle.MapObjectDef) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? __fn_float1 : ((object) (__fn_dyn1) )) );
			// Builds a plain MapObject, with no more specific entity subclass.
			return ((object) (new global::evtedor.battle.entities.MapObject(self, p_state, p_levelId)) );
		}
		
	}
}


namespace evtedor.battle
{
	public class MapObjectDef_Anon_196__Fun : global::haxe.lang.Function
	{
		
		public MapObjectDef_Anon_196__Fun() : base(3, 0)
		{
		}
		
		
		public static global::evtedor.battle.MapObjectDef_Anon_196__Fun __hx_current;
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			int p_levelId = ((int) (__fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((double) (__fn_float3) ) : ((double) (global::haxe.lang.Runtime.toInt(__fn_dyn3)) )) );
			global::evtedor.battle.ObjectState p_state = ((global::evtedor.battle.ObjectState) (__fn_dyn2 == global::haxe.lang.Runtime.undefined ? __fn_float2 : ((object) (__fn_dyn2) )) );
			global::evtedor.battle.MapObjectDef self = ((global::evtedor.battle.MapObjectDef) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? __fn_float1 : ((object) (__fn_dyn1) )) );
			// Builds a FlameGun; the Anon_198 builder constructs the same type.
			return ((object) (new global::evtedor.battle.entities.objects.FlameGun(self, p_state, p_levelId)) );
		}
		
	}
}


namespace evtedor.battle
{
	public class MapObjectDef_Anon_197__Fun : global::haxe.lang.Function
	{
		
		public MapObjectDef_Anon_197__Fun() : base(3, 0)
		{
		}
		
		
		public static global::evtedor.battle.MapObjectDef_Anon_197__Fun __hx_current;
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			int p_levelId = ((int) (__fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((double) (__fn_float3) ) : ((double) (global::haxe.lang.Runtime.toInt(__fn_dyn3)) )) );
			global::evtedor.battle.ObjectState p_state = ((global::evtedor.battle.ObjectState) (__fn_dyn2 == global::haxe.lang.Runtime.undefined ? __fn_float2 : ((object) (__fn_dyn2) )) );
			global::evtedor.battle.MapObjectDef self = ((global::evtedor.battle.MapObjectDef) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? __fn_float1 : ((object) (__fn_dyn1) )) );
			// Builds a TranquilizerMachineGun from the same three unpacked arguments.
			return ((object) (new global::evtedor.battle.entities.objects.TranquilizerMachineGun(self, p_state, p_levelId)) );
		}
		
	}
}


namespace evtedor.battle
{
	public class MapObjectDef_Anon_198__Fun : global::haxe.lang.Function
	{
		
		public MapObjectDef_Anon_198__Fun() : base(3, 0)
		{
		}
		
		
		public static global::evtedor.battle.MapObjectDef_Anon_198__Fun __hx_current;
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			int p_levelId = ((int) (__fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((double) (__fn_float3) ) : ((double) (global::haxe.lang.Runtime.toInt(__fn_dyn3)) )) );
			global::evtedor.battle.ObjectState p_state = ((global::evtedor.battle.ObjectState) (__fn_dyn2 == global::haxe.lang.Runtime.undefined ? __fn_float2 : ((object) (__fn_dyn2) )) );
			global::evtedor.battle.MapObjectDef self = ((global::evtedor.battle.MapObjectDef) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? __fn_float1 : ((object) (__fn_dyn1) )) );
			// Constructs FlameGun, the same type as the Anon_196 builder, from identical
			// arguments.
			return ((object) (new global::evtedor.battle.entities.objects.FlameGun(self, p_state, p_levelId)) );
		}
		
	}
}


namespace evtedor.battle
{
	public class MapObjectDef_Anon_199__Fun : global::haxe.lang.Function
	{
		
		public MapObjectDef_Anon_199__Fun() : base(3, 0)
		{
		}
		
		
		public static global::evtedor.battle.MapObjectDef_Anon_199__Fun __hx_current;
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			int p_levelId = ((int) (__fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((double) (__fn_float3) ) : ((double) (global::haxe.lang.Runtime.toInt(__fn_dyn3)) )) );
			global::evtedor.battle.ObjectState p_state = ((global::evtedor.battle.ObjectState) (__fn_dyn2 == global::haxe.lang.Runtime.undefined ? __fn_float2 : ((object) (__fn_dyn2) )) );
			global::evtedor.battle.MapObjectDef self = ((global::evtedor.battle.MapObjectDef) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? __fn_float1 : ((object) (__fn_dyn1) )) );
			// Builds a StunRemovingTurret from the same three unpacked arguments.
			return ((object) (new global::evtedor.battle.entities.objects.StunRemovingTurret(self, p_state, p_levelId)) );
		}
		
	}
}


namespace evtedor.battle
{
	public class MapObjectDef_Anon_200__Fun : global::haxe.lang.Function
	{
		
		public MapObjectDef_Anon_200__Fun() : base(3, 0)
		{
		}
		
		
		public static global::evtedor.battle.MapObjectDef_Anon_200__Fun __hx_current;
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			int p_levelId = ((int) (__fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((double) (__fn_float3) ) : ((double) (global::haxe.lang.Runtime.toInt(__fn_dyn3)) )) );
			global::evtedor.battle.ObjectState p_state = ((global::evtedor.battle.ObjectState) (__fn_dyn2 == global::haxe.lang.Runtime.undefined ? __fn_float2 : ((object) (__fn_dyn2) )) );
			global::evtedor.battle.MapObjectDef self = ((global::evtedor.battle.MapObjectDef) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? __fn_float1 : ((object) (__fn_dyn1) )) );
			// Builds a ShieldGenerator from the same three unpacked arguments.
			return ((object) (new global::evtedor.battle.entities.objects.ShieldGenerator(self, p_state, p_levelId)) );
		}
		
	}
}


namespace evtedor.battle
{
	/// <summary>
	/// Per-level stats for a map object. Health, damage, duration and shieldPower use -1 as the
	/// value for never-set; burstLength defaults to 1. Health and damage are stored unscaled until
	/// init multiplies them.
	/// </summary>
	public class MapObjectLevelDef : global::haxe.lang.HxObject
	{
		
		/// <summary>
		/// Skips the default-setting step, so every int field starts at 0 and both references at
		/// null, not at -1 and 1.
		/// </summary>
		public MapObjectLevelDef(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public MapObjectLevelDef()
		{
			global::evtedor.battle.MapObjectLevelDef.__hx_ctor_rambo_battle_MapObjectLevelDef(this);
		}
		
		
		/// <summary>
		/// Shared by the public constructor; sets the defaults before any field writes arrive
		/// through __hx_setField.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_MapObjectLevelDef(global::evtedor.battle.MapObjectLevelDef __hx_this)
		{
			// -1 for never-set lets a reader tell a missing stat from a real 0; after init, an
			// unset health or damage becomes -100, not -1.
			__hx_this.shieldPower = ((int) (-1) );
			// A burst of 1 is the smallest that init accepts, so an unset value already passes its
			// check.
			__hx_this.burstLength = 1;
			__hx_this.duration = ((int) (-1) );
			__hx_this.damage = ((int) (-1) );
			__hx_this.health = ((int) (-1) );
		}
		
		
		public string prefab;
		
		public global::haxe.ds.StringMap states;
		
		public int health;
		
		public int damage;
		
		public int duration;
		
		public int burstLength;
		
		public int shieldPower;
		
		/// <summary>
		/// Mutates in place and is not idempotent: calling it twice multiplies health and damage by
		/// 10000. Values written after it ran stay unscaled, so it must follow every field write.
		/// </summary>
		public virtual void init()
		{
			unchecked 
			{
				// For example, health 5 becomes 500. In the unchecked block, a product beyond int
				// range wraps silently instead of throwing.
				this.health *= ((int) (100) );
			}
			
			unchecked 
			{
				this.damage *= ((int) (100) );
			}
			
			// Any burst of zero or less, such as 0 or -3, is raised to 1. Duration and shieldPower
			// are left untouched.
			if (this.burstLength <= 0)
			{
				this.burstLength = 1;
			}
			
		}
		
		
		/// <summary>
		/// Numeric write path: each case stores the double into the matching int field by C# cast,
		/// which truncates (2.9 stores 2), yet returns the original double, not the stored value.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 2023482076:
					{
						this.shieldPower = ((int) (@value) );
						return @value;
					}
					
					
					case 61716134:
					{
						this.burstLength = ((int) (@value) );
						return @value;
					}
					
					
					case 344854356:
					{
						this.duration = ((int) (@value) );
						return @value;
					}
					
					
					case 501518447:
					{
						this.damage = ((int) (@value) );
						return @value;
					}
					
					
					case 2097555612:
					{
						this.health = ((int) (@value) );
						return @value;
					}
					
					
					// prefab and states have no case here, so a numeric write to them, like any
					// unknown hash, is passed to the base class.
					default:
					{
						return base.__hx_setField_f(field, hash, @value, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Object write path. Int fields convert through Runtime.toInt, states by direct cast,
		/// prefab through Runtime.toString; the incoming value is returned unchanged.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 2023482076:
					{
						this.shieldPower = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}
					
					
					case 61716134:
					{
						this.burstLength = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}
					
					
					case 344854356:
					{
						this.duration = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}
					
					
					case 501518447:
					{
						this.damage = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}
					
					
					case 2097555612:
					{
						this.health = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}
					
					
					case 100391234:
					{
						// A value that is neither null nor a StringMap makes this cast throw
						// InvalidCastException.
						this.states = ((global::haxe.ds.StringMap) (@value) );
						return @value;
					}
					
					
					case 783733380:
					{
						this.prefab = global::haxe.lang.Runtime.toString(@value);
						return @value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, @value, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 1169898256:
					{
						// Reading init yields a new Closure bound to this instance on every call,
						// so two reads return distinct objects.
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), "init", 1169898256)) );
					}
					
					
					case 2023482076:
					{
						// The int is boxed to object here; __hx_getField_f below returns the same
						// fields as doubles without boxing.
						return this.shieldPower;
					}
					
					
					case 61716134:
					{
						return this.burstLength;
					}
					
					
					case 344854356:
					{
						return this.duration;
					}
					
					
					case 501518447:
					{
						return this.damage;
					}
					
					
					case 2097555612:
					{
						return this.health;
					}
					
					
					case 100391234:
					{
						return this.states;
					}
					
					
					case 783733380:
					{
						return this.prefab;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Only the five int fields are served here; prefab, states and init fall to the base
		/// class.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 2023482076:
					{
						return ((double) (this.shieldPower) );
					}
					
					
					case 61716134:
					{
						return ((double) (this.burstLength) );
					}
					
					
					case 344854356:
					{
						return ((double) (this.duration) );
					}
					
					
					case 501518447:
					{
						return ((double) (this.damage) );
					}
					
					
					case 2097555612:
					{
						return ((double) (this.health) );
					}
					
					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic call entry: the init hash calls init and ignores dynargs; other hashes are
		/// handled by the base class.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			unchecked 
			{
				switch (hash)
				{
					case 1169898256:
					{
						this.init();
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
			}
			
			// Reached only after init runs, so a dynamic call to init returns null.
			return default(object);
		}
		
		
		/// <summary>
		/// Lists only data fields, not init, and adds this class's names before the base class
		/// appends its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			baseArr.push("shieldPower");
			baseArr.push("burstLength");
			baseArr.push("duration");
			baseArr.push("damage");
			baseArr.push("health");
			baseArr.push("states");
			baseArr.push("prefab");
			base.__hx_getFields(baseArr);
		}
		
	}
}


namespace evtedor.battle
{
	/// <summary>
	/// Names the prefab and the extra prefab for one object state; both strings are stored as
	/// given, nulls included.
	/// </summary>
	public class MapObjectStateDef : global::haxe.lang.HxObject
	{
		
		/// <summary>
		/// Leaves both strings null.
		/// </summary>
		public MapObjectStateDef(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public MapObjectStateDef(string p, string e)
		{
			global::evtedor.battle.MapObjectStateDef.__hx_ctor_rambo_battle_MapObjectStateDef(this, p, e);
		}
		
		
		/// <summary>
		/// p goes to prefab and e to extraPrefab, with no checks on either.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_MapObjectStateDef(global::evtedor.battle.MapObjectStateDef __hx_this, string p, string e)
		{
			__hx_this.prefab = p;
			__hx_this.extraPrefab = e;
		}
		
		
		public string prefab;
		
		public string extraPrefab;
		
		/// <summary>
		/// Both fields are strings, so both cases convert through Runtime.toString; other hashes go
		/// to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 762326324:
					{
						this.extraPrefab = global::haxe.lang.Runtime.toString(@value);
						return @value;
					}
					
					
					// Same hash as the prefab case in MapObjectLevelDef, since both classes name
					// the field prefab.
					case 783733380:
					{
						this.prefab = global::haxe.lang.Runtime.toString(@value);
						return @value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, @value, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// No numeric getter or setter is overridden, so numeric reads and writes of any field go
		/// to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 762326324:
					{
						return this.extraPrefab;
					}
					
					
					case 783733380:
					{
						return this.prefab;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds extraPrefab and prefab, then the base class appends its own names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			baseArr.push("extraPrefab");
			baseArr.push("prefab");
			base.__hx_getFields(baseArr);
		}
		
	}
}
