/*
 * Holds the tuning values for one kind of placed map object, turns raw configuration numbers into
 * working units in init, and builds live MapObject instances through a constructor function chosen
 * by battle type. The static constructor fills ctorMap once with one shared Function per
 * battle-type name. init must run after the fields are loaded, because it scales them, caches
 * squared ranges and copies the matching Function into ctor, which createInstance then calls with
 * this definition, a state and an id. Serialization writes and reads the fields in one fixed
 * order, and the hash-switch methods give by-name access to the same fields.
 */
using System;
using haxe.lang;
using evtedor.battle.entities;
using evtedor.battle.entities.objects;

namespace evtedor.battle
{
	/// <summary>
	/// Extends EntityDef; battleType, which picks the constructor function in init, comes from the
	/// base class because it is not declared here.
	/// </summary>
	public class MapObjectDef : global::evtedor.battle.EntityDef
	{
		/// <summary>
		/// Chains to the base with EMPTY and runs none of the default assignments, so every field
		/// keeps its C# zero or null value until something assigns it.
		/// </summary>
		public MapObjectDef(haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		/// <summary>
		/// Runs the default-setting helper, so a definition built this way starts from the values
		/// listed there rather than from plain zeros.
		/// </summary>
		public MapObjectDef() : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.MapObjectDef.__hx_ctor_evtedor_battle_MapObjectDef(this);
		}
		
		
		/// <summary>
		/// Writes this class's defaults first and only then runs the EntityDef helper. The non-zero
		/// defaults are priority 100, targetSearchPeriod 500, stunRemoveWeight 1 and
		/// hiddenTakenDamageMultiplier 1.0. The other numbers start at 0, and the strings, levels
		/// and ctor are left null.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_MapObjectDef(global::evtedor.battle.MapObjectDef __temp_me22)
		{
			__temp_me22.isExpiring = false;
			__temp_me22.hiddenTakenDamageMultiplier = ((double) (1) );
			__temp_me22.attackWaitTime = 0;
			__temp_me22.stunRemoveWeight = 1;
			__temp_me22.stunRemoveReload = 0;
			__temp_me22.removeStunDelay = 0;
			__temp_me22.priority = 100;
			__temp_me22.dotPercent = 0;
			__temp_me22.damageAngle = 0;
			__temp_me22.damageDist = 0;
			__temp_me22.damageRangeSq = 0;
			__temp_me22.damageRange = 0;
			__temp_me22.projectileSpeed = 0;
			__temp_me22.spread = 0;
			__temp_me22.burstReload = 0;
			__temp_me22.targetThreshold = 0;
			__temp_me22.targetUpdatePeriod = 0;
			__temp_me22.targetSearchPeriod = 500;
			__temp_me22.rangeMaxSq = 0;
			__temp_me22.rangeMinSq = 0;
			__temp_me22.rangeMax = 0;
			__temp_me22.rangeMin = 0;
			__temp_me22.period = 0;
			__temp_me22.shotDelay = 0;
			__temp_me22.size = 0;
			global::evtedor.battle.EntityDef.__hx_ctor_evtedor_battle_EntityDef(__temp_me22);
		}
		
		
		/// <summary>
		/// Builds the battle-type lookup with 17 names, each mapped to one shared Function object.
		/// That object is created only if its static __hx_current slot is still null, so an
		/// existing instance is reused rather than replaced.
		/// </summary>
		static MapObjectDef()
		{
			global::haxe.ds.StringMap map = new global::haxe.ds.StringMap();
			if (( global::evtedor.battle.MapObjectDef_Anon_184__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_184__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_184__Fun();
			}
			
			map.set("Building", ((object) (global::evtedor.battle.MapObjectDef_Anon_184__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_185__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_185__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_185__Fun();
			}
			
			map.set("HQ", ((object) (global::evtedor.battle.MapObjectDef_Anon_185__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_186__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_186__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_186__Fun();
			}
			
			// The Function registered for Outpost builds an HQ entity, the same entity class the
			// HQ entry creates.
			map.set("Outpost", ((object) (global::evtedor.battle.MapObjectDef_Anon_186__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_187__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_187__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_187__Fun();
			}
			
			map.set("Turret", ((object) (global::evtedor.battle.MapObjectDef_Anon_187__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_188__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_188__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_188__Fun();
			}
			
			map.set("MachineGun", ((object) (global::evtedor.battle.MapObjectDef_Anon_188__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_189__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_189__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_189__Fun();
			}
			
			map.set("Mortar", ((object) (global::evtedor.battle.MapObjectDef_Anon_189__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_190__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_190__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_190__Fun();
			}
			
			map.set("RocketLauncher", ((object) (global::evtedor.battle.MapObjectDef_Anon_190__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_191__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_191__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_191__Fun();
			}
			
			map.set("TeslaGun", ((object) (global::evtedor.battle.MapObjectDef_Anon_191__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_192__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_192__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_192__Fun();
			}
			
			map.set("Obstacle", ((object) (global::evtedor.battle.MapObjectDef_Anon_192__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_193__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_193__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_193__Fun();
			}
			
			map.set("Mine", ((object) (global::evtedor.battle.MapObjectDef_Anon_193__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_194__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_194__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_194__Fun();
			}
			
			map.set("LaserGun", ((object) (global::evtedor.battle.MapObjectDef_Anon_194__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_195__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_195__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_195__Fun();
			}
			
			map.set("LockedArea", ((object) (global::evtedor.battle.MapObjectDef_Anon_195__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_196__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_196__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_196__Fun();
			}
			
			map.set("FlameGun", ((object) (global::evtedor.battle.MapObjectDef_Anon_196__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_197__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_197__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_197__Fun();
			}
			
			// Keys are matched exactly, so the mixed casing of this name must be matched by
			// battleType, e.g. "NeuroMachinegun" and not "NeuroMachineGun".
			map.set("NeuroMachinegun", ((object) (global::evtedor.battle.MapObjectDef_Anon_197__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_198__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_198__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_198__Fun();
			}
			
			map.set("HiddenFlamethrower", ((object) (global::evtedor.battle.MapObjectDef_Anon_198__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_199__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_199__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_199__Fun();
			}
			
			map.set("StunRemovingTurret", ((object) (global::evtedor.battle.MapObjectDef_Anon_199__Fun.__hx_current) ));
			if (( global::evtedor.battle.MapObjectDef_Anon_200__Fun.__hx_current == null ))
			{
				global::evtedor.battle.MapObjectDef_Anon_200__Fun.__hx_current = new global::evtedor.battle.MapObjectDef_Anon_200__Fun();
			}
			
			map.set("ShieldGenerator", ((object) (global::evtedor.battle.MapObjectDef_Anon_200__Fun.__hx_current) ));
			// ctorMap is assigned only after every entry has been added.
			global::evtedor.battle.MapObjectDef.ctorMap = map;
		}
		
		
		/// <summary>
		/// After init this holds the configured value times 8; getRealSize divides it back.
		/// </summary>
		public int size;
		
		public int shotDelay;
		
		public int period;
		
		public int rangeMin;
		
		public int rangeMax;
		
		/// <summary>
		/// Filled by init with the squares of rangeMin and rangeMax, so any value set before init
		/// is overwritten.
		/// </summary>
		public int rangeMinSq;
		
		public int rangeMaxSq;
		
		public int targetSearchPeriod;
		
		public int targetUpdatePeriod;
		
		public int targetThreshold;
		
		/// <summary>
		/// If this is still 0 or negative when init runs, it is replaced with period.
		/// </summary>
		public int burstReload;
		
		/// <summary>
		/// Together with projectileSpeed and targetThreshold, this is rescaled by ×8/100 in init.
		/// </summary>
		public int spread;
		
		public int projectileSpeed;
		
		public int damageRange;
		
		public int damageRangeSq;
		
		public int damageDist;
		
		public int damageAngle;
		
		public int dotPercent;
		
		public string destroyedPrefab;
		
		public int priority;
		
		public int removeStunDelay;
		
		public int stunRemoveReload;
		
		public int stunRemoveWeight;
		
		public int attackWaitTime;
		
		public double hiddenTakenDamageMultiplier;
		
		public bool isExpiring;
		
		public string shieldTarget;
		
		/// <summary>
		/// Maps int keys to MapObjectLevelDef values. It may be null, and null values inside it are
		/// skipped by init.
		/// </summary>
		public global::haxe.ds.IntMap levels;
		
		/// <summary>
		/// Set by init from ctorMap and never serialized. It stays null until init succeeds or a
		/// caller assigns it through __hx_setField.
		/// </summary>
		public global::haxe.lang.Function ctor;
		
		/// <summary>
		/// Calls ctor as (definition, state, id). The id travels in the numeric slot with an
		/// undefined dynamic slot, so the receiving function reads it from the double: id 42 is
		/// sent as 42.0 and read back as 42. If init has not run, ctor is null and this call throws
		/// a NullReferenceException.
		/// </summary>
		public global::evtedor.battle.entities.MapObject createInstance(int id, global::evtedor.battle.ObjectState state)
		{
			return ((global::evtedor.battle.entities.MapObject) (this.ctor.__hx_invoke3_o(((double) (0) ), this, ((double) (0) ), state, ((double) (id) ), global::haxe.lang.Runtime.undefined)) );
		}
		
		
		/// <summary>
		/// Must run once, after the raw values are loaded and before createInstance. It cannot be
		/// repeated: a second call multiplies size by 8 again (3 becomes 24, then 192) and rescales
		/// spread, projectileSpeed and targetThreshold again.
		/// </summary>
		public override void init(string name, global::evtedor.battle.Defs defs)
		{
			base.init(name, defs);
			// Example: a configured size of 3 becomes 24, and getRealSize later returns 24 / 8 =
			// 3.
			this.size *= 8;
			int rmin = this.rangeMin;
			// The squares use the unscaled ranges: rangeMin 2 and rangeMax 10 give 4 and 100.
			// Ranges above 46340 overflow int when squared and wrap around.
			this.rangeMinSq = ( rmin * rmin );
			int rmax = this.rangeMax;
			this.rangeMaxSq = ( rmax * rmax );
			// Multiplying before dividing keeps more precision in integer division: spread 50
			// gives 400 / 100 = 4. Spread 12 gives 96 / 100 = 0, so small settings truncate to
			// zero.
			this.spread = ( ( this.spread * 8 ) / 100 );
			int dr = this.damageRange;
			this.damageRangeSq = ( dr * dr );
			// Same ×8/100 scaling: projectileSpeed 250 becomes 2000 / 100 = 20, and
			// targetThreshold 30 becomes 240 / 100 = 2.
			this.projectileSpeed = ( ( this.projectileSpeed * 8 ) / 100 );
			this.targetThreshold = ( ( this.targetThreshold * 8 ) / 100 );
			// A burst reload of 0 or less falls back to period, so period 1500 with burstReload 0
			// gives 1500.
			if (( this.burstReload <= 0 ))
			{
				this.burstReload = this.period;
			}
			
			// A missing levels map is allowed. Otherwise each level definition's own init runs
			// here, once per init call on this definition.
			if (( this.levels != default(global::haxe.ds.IntMap) ))
			{
				object __temp_iterator118 = new global::haxe.ds._IntMap.IntMapValueIterator(this.levels);
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(__temp_iterator118, "hasNext", 407283053, null)))
				{
					global::evtedor.battle.MapObjectLevelDef lvl = ((global::evtedor.battle.MapObjectLevelDef) (global::haxe.lang.Runtime.callField(__temp_iterator118, "next", 1224901875, null)) );
					// Null entries in the map are skipped rather than initialised.
					if (( lvl != default(global::evtedor.battle.MapObjectLevelDef) ))
					{
						lvl.init();
					}
					
				}
				
			}
			
			// Looks up battleType in ctorMap by exact, case-sensitive match. This step comes last,
			// so if it fails, the scaling above has already been applied to this object.
			this.ctor = ((global::haxe.lang.Function) (((global::haxe.ds.StringMap) (global::evtedor.battle.MapObjectDef.ctorMap) ).get(this.battleType)) );
			if (( this.ctor == default(global::haxe.lang.Function) ))
			{
				// The message quotes the rejected name, e.g. invalid battle type 'Tower'.
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("invalid battle type \'", this.battleType), "\'"));
			}
			
		}
		
		
		/// <summary>
		/// Filled once by the static constructor. Keys are battle-type names, and values are shared
		/// Function objects that take (definition, state, id).
		/// </summary>
		public static global::haxe.ds.StringMap ctorMap;
		
		/// <summary>
		/// Undoes the ×8 from init with integer division, so it gives the configured size only
		/// after init has run. Before init, a size of 3 yields 3 / 8 = 0.
		/// </summary>
		public virtual int getRealSize()
		{
			return ( this.size / 8 );
		}
		
		
		/// <summary>
		/// Writes the base fields, then each of this class's fields in the fixed order that
		/// hxUnserialize reads back. The values written are the post-init ones, such as the scaled
		/// size and the cached squares. ctor is not written.
		/// </summary>
		public override void hxSerialize(global::haxe.Serializer s)
		{
			base.hxSerialize(s);
			s.serialize(this.size);
			s.serialize(this.shotDelay);
			s.serialize(this.period);
			s.serialize(this.rangeMin);
			s.serialize(this.rangeMax);
			s.serialize(this.rangeMinSq);
			s.serialize(this.rangeMaxSq);
			s.serialize(this.targetSearchPeriod);
			s.serialize(this.targetUpdatePeriod);
			s.serialize(this.targetThreshold);
			s.serialize(this.burstReload);
			s.serialize(this.spread);
			s.serialize(this.projectileSpeed);
			s.serialize(this.damageRange);
			s.serialize(this.damageRangeSq);
			s.serialize(this.damageDist);
			s.serialize(this.damageAngle);
			s.serialize(this.dotPercent);
			s.serialize(this.destroyedPrefab);
			s.serialize(this.priority);
			s.serialize(this.removeStunDelay);
			s.serialize(this.stunRemoveReload);
			s.serialize(this.stunRemoveWeight);
			s.serialize(this.attackWaitTime);
			s.serialize(this.hiddenTakenDamageMultiplier);
			s.serialize(this.isExpiring);
			s.serialize(this.shieldTarget);
			s.serialize(this.levels);
		}
		
		
		/// <summary>
		/// Reads fields in exactly the order hxSerialize wrote them, so any field added, removed or
		/// moved must change in both methods. The restored values are already scaled, so running
		/// init on the result would scale them a second time, and ctor is not restored here.
		/// </summary>
		public override void hxUnserialize(global::haxe.Unserializer s)
		{
			base.hxUnserialize(s);
			this.size = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.shotDelay = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.period = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.rangeMin = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.rangeMax = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.rangeMinSq = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.rangeMaxSq = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.targetSearchPeriod = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.targetUpdatePeriod = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.targetThreshold = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.burstReload = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.spread = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.projectileSpeed = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageRange = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageRangeSq = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageDist = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageAngle = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.dotPercent = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.destroyedPrefab = global::haxe.lang.Runtime.toString(s.unserialize());
			this.priority = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.removeStunDelay = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.stunRemoveReload = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.stunRemoveWeight = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.attackWaitTime = global::haxe.lang.Runtime.toInt(s.unserialize());
			// This is the only double among these fields, so fractional multipliers such as 0.5
			// survive the round trip.
			this.hiddenTakenDamageMultiplier = global::haxe.lang.Runtime.toDouble(s.unserialize());
			this.isExpiring = global::haxe.lang.Runtime.toBool(s.unserialize());
			this.shieldTarget = global::haxe.lang.Runtime.toString(s.unserialize());
			this.levels = ((global::haxe.ds.IntMap) (s.unserialize()) );
		}
		
		
		/// <summary>
		/// Numeric setter keyed by field-name hash. Int fields take the double truncated toward
		/// zero, so 2.9 stores 2 and -2.9 stores -2, while the unconverted input is returned.
		/// Unlisted hashes, including the string, bool, map and function fields, fall through to
		/// EntityDef.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			switch (hash)
			{
				case 1849768301:
				{
					this.hiddenTakenDamageMultiplier = value;
					return value;
				}
				
				
				case 892203274:
				{
					this.attackWaitTime = ((int) (value) );
					return value;
				}
				
				
				case 662322486:
				{
					this.stunRemoveWeight = ((int) (value) );
					return value;
				}
				
				
				case 699604759:
				{
					this.stunRemoveReload = ((int) (value) );
					return value;
				}
				
				
				case 1431419653:
				{
					this.removeStunDelay = ((int) (value) );
					return value;
				}
				
				
				case 993950564:
				{
					this.priority = ((int) (value) );
					return value;
				}
				
				
				case 1154147132:
				{
					this.dotPercent = ((int) (value) );
					return value;
				}
				
				
				case 54407396:
				{
					this.damageAngle = ((int) (value) );
					return value;
				}
				
				
				case 707364725:
				{
					this.damageDist = ((int) (value) );
					return value;
				}
				
				
				case 144747276:
				{
					this.damageRangeSq = ((int) (value) );
					return value;
				}
				
				
				case 1148949198:
				{
					this.damageRange = ((int) (value) );
					return value;
				}
				
				
				case 407925982:
				{
					this.projectileSpeed = ((int) (value) );
					return value;
				}
				
				
				case 1133691507:
				{
					this.spread = ((int) (value) );
					return value;
				}
				
				
				case 1753576729:
				{
					this.burstReload = ((int) (value) );
					return value;
				}
				
				
				case 425934362:
				{
					this.targetThreshold = ((int) (value) );
					return value;
				}
				
				
				case 82214107:
				{
					this.targetUpdatePeriod = ((int) (value) );
					return value;
				}
				
				
				case 1768449914:
				{
					this.targetSearchPeriod = ((int) (value) );
					return value;
				}
				
				
				case 1439768933:
				{
					this.rangeMaxSq = ((int) (value) );
					return value;
				}
				
				
				case 1527988179:
				{
					this.rangeMinSq = ((int) (value) );
					return value;
				}
				
				
				case 1184731367:
				{
					this.rangeMax = ((int) (value) );
					return value;
				}
				
				
				case 1184733141:
				{
					this.rangeMin = ((int) (value) );
					return value;
				}
				
				
				case 991650049:
				{
					this.period = ((int) (value) );
					return value;
				}
				
				
				case 1383671849:
				{
					this.shotDelay = ((int) (value) );
					return value;
				}
				
				
				case 1280549057:
				{
					this.size = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 1103660564:
				{
					// Assigning ctor here skips the ctorMap lookup, so createInstance will call
					// whatever Function is given.
					this.ctor = ((global::haxe.lang.Function) (value) );
					return value;
				}
				
				
				case 609205871:
				{
					this.levels = ((global::haxe.ds.IntMap) (value) );
					return value;
				}
				
				
				case 374298778:
				{
					this.shieldTarget = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 307983590:
				{
					this.isExpiring = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
				case 1849768301:
				{
					this.hiddenTakenDamageMultiplier = global::haxe.lang.Runtime.toDouble(value);
					return value;
				}
				
				
				case 892203274:
				{
					this.attackWaitTime = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 662322486:
				{
					this.stunRemoveWeight = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 699604759:
				{
					this.stunRemoveReload = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1431419653:
				{
					this.removeStunDelay = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 993950564:
				{
					this.priority = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1256679229:
				{
					this.destroyedPrefab = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 1154147132:
				{
					this.dotPercent = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 54407396:
				{
					this.damageAngle = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 707364725:
				{
					this.damageDist = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 144747276:
				{
					this.damageRangeSq = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1148949198:
				{
					this.damageRange = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 407925982:
				{
					this.projectileSpeed = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1133691507:
				{
					this.spread = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1753576729:
				{
					this.burstReload = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 425934362:
				{
					this.targetThreshold = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 82214107:
				{
					this.targetUpdatePeriod = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1768449914:
				{
					this.targetSearchPeriod = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1439768933:
				{
					this.rangeMaxSq = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1527988179:
				{
					this.rangeMinSq = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1184731367:
				{
					this.rangeMax = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1184733141:
				{
					this.rangeMin = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 991650049:
				{
					this.period = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1383671849:
				{
					this.shotDelay = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1280549057:
				{
					this.size = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Getter by hash. Method names return a new Closure bound to this on every call, field
		/// names return the current value boxed, and anything else is passed to EntityDef.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 112843575:
				{
					return new global::haxe.lang.Closure(this, "hxUnserialize", 112843575);
				}
				
				
				case 336134320:
				{
					return new global::haxe.lang.Closure(this, "hxSerialize", 336134320);
				}
				
				
				case 896786933:
				{
					return new global::haxe.lang.Closure(this, "getRealSize", 896786933);
				}
				
				
				case 1169898256:
				{
					return new global::haxe.lang.Closure(this, "init", 1169898256);
				}
				
				
				case 740007601:
				{
					return new global::haxe.lang.Closure(this, "createInstance", 740007601);
				}
				
				
				case 1103660564:
				{
					return this.ctor;
				}
				
				
				case 609205871:
				{
					return this.levels;
				}
				
				
				case 374298778:
				{
					return this.shieldTarget;
				}
				
				
				case 307983590:
				{
					return this.isExpiring;
				}
				
				
				case 1849768301:
				{
					return this.hiddenTakenDamageMultiplier;
				}
				
				
				case 892203274:
				{
					return this.attackWaitTime;
				}
				
				
				case 662322486:
				{
					return this.stunRemoveWeight;
				}
				
				
				case 699604759:
				{
					return this.stunRemoveReload;
				}
				
				
				case 1431419653:
				{
					return this.removeStunDelay;
				}
				
				
				case 993950564:
				{
					return this.priority;
				}
				
				
				case 1256679229:
				{
					return this.destroyedPrefab;
				}
				
				
				case 1154147132:
				{
					return this.dotPercent;
				}
				
				
				case 54407396:
				{
					return this.damageAngle;
				}
				
				
				case 707364725:
				{
					return this.damageDist;
				}
				
				
				case 144747276:
				{
					return this.damageRangeSq;
				}
				
				
				case 1148949198:
				{
					return this.damageRange;
				}
				
				
				case 407925982:
				{
					return this.projectileSpeed;
				}
				
				
				case 1133691507:
				{
					return this.spread;
				}
				
				
				case 1753576729:
				{
					return this.burstReload;
				}
				
				
				case 425934362:
				{
					return this.targetThreshold;
				}
				
				
				case 82214107:
				{
					return this.targetUpdatePeriod;
				}
				
				
				case 1768449914:
				{
					return this.targetSearchPeriod;
				}
				
				
				case 1439768933:
				{
					return this.rangeMaxSq;
				}
				
				
				case 1527988179:
				{
					return this.rangeMinSq;
				}
				
				
				case 1184731367:
				{
					return this.rangeMax;
				}
				
				
				case 1184733141:
				{
					return this.rangeMin;
				}
				
				
				case 991650049:
				{
					return this.period;
				}
				
				
				case 1383671849:
				{
					return this.shotDelay;
				}
				
				
				case 1280549057:
				{
					return this.size;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Numeric getter that widens each int field to double; hiddenTakenDamageMultiplier is
		/// returned unchanged.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			switch (hash)
			{
				case 1849768301:
				{
					return this.hiddenTakenDamageMultiplier;
				}
				
				
				case 892203274:
				{
					return ((double) (this.attackWaitTime) );
				}
				
				
				case 662322486:
				{
					return ((double) (this.stunRemoveWeight) );
				}
				
				
				case 699604759:
				{
					return ((double) (this.stunRemoveReload) );
				}
				
				
				case 1431419653:
				{
					return ((double) (this.removeStunDelay) );
				}
				
				
				case 993950564:
				{
					return ((double) (this.priority) );
				}
				
				
				case 1154147132:
				{
					return ((double) (this.dotPercent) );
				}
				
				
				case 54407396:
				{
					return ((double) (this.damageAngle) );
				}
				
				
				case 707364725:
				{
					return ((double) (this.damageDist) );
				}
				
				
				case 144747276:
				{
					return ((double) (this.damageRangeSq) );
				}
				
				
				case 1148949198:
				{
					return ((double) (this.damageRange) );
				}
				
				
				case 407925982:
				{
					return ((double) (this.projectileSpeed) );
				}
				
				
				case 1133691507:
				{
					return ((double) (this.spread) );
				}
				
				
				case 1753576729:
				{
					return ((double) (this.burstReload) );
				}
				
				
				case 425934362:
				{
					return ((double) (this.targetThreshold) );
				}
				
				
				case 82214107:
				{
					return ((double) (this.targetUpdatePeriod) );
				}
				
				
				case 1768449914:
				{
					return ((double) (this.targetSearchPeriod) );
				}
				
				
				case 1439768933:
				{
					return ((double) (this.rangeMaxSq) );
				}
				
				
				case 1527988179:
				{
					return ((double) (this.rangeMinSq) );
				}
				
				
				case 1184731367:
				{
					return ((double) (this.rangeMax) );
				}
				
				
				case 1184733141:
				{
					return ((double) (this.rangeMin) );
				}
				
				
				case 991650049:
				{
					return ((double) (this.period) );
				}
				
				
				case 1383671849:
				{
					return ((double) (this.shotDelay) );
				}
				
				
				case 1280549057:
				{
					return ((double) (this.size) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// getRealSize and createInstance are called directly here. createInstance takes the id
		/// from dynargs[0] and the state from dynargs[1], the reverse of the order in which
		/// createInstance passes them to ctor.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 112843575:
				case 336134320:
				case 1169898256:
				{
					// hxUnserialize, hxSerialize and init go through the runtime's generic slow
					// call path instead of a direct call.
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 896786933:
				{
					return ((object) (this.getRealSize()) );
				}
				
				
				case 740007601:
				{
					return this.createInstance(global::haxe.lang.Runtime.toInt(dynargs[0]), ((global::evtedor.battle.ObjectState) (dynargs[1]) ));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Pushes this class's field names before the base class's, so the list starts with the
		/// most derived fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			baseArr.push("ctor");
			baseArr.push("levels");
			baseArr.push("shieldTarget");
			baseArr.push("isExpiring");
			baseArr.push("hiddenTakenDamageMultiplier");
			baseArr.push("attackWaitTime");
			baseArr.push("stunRemoveWeight");
			baseArr.push("stunRemoveReload");
			baseArr.push("removeStunDelay");
			baseArr.push("priority");
			baseArr.push("destroyedPrefab");
			baseArr.push("dotPercent");
			baseArr.push("damageAngle");
			baseArr.push("damageDist");
			baseArr.push("damageRangeSq");
			baseArr.push("damageRange");
			baseArr.push("projectileSpeed");
			baseArr.push("spread");
			baseArr.push("burstReload");
			baseArr.push("targetThreshold");
			baseArr.push("targetUpdatePeriod");
			baseArr.push("targetSearchPeriod");
			baseArr.push("rangeMaxSq");
			baseArr.push("rangeMinSq");
			baseArr.push("rangeMax");
			baseArr.push("rangeMin");
			baseArr.push("period");
			baseArr.push("shotDelay");
			baseArr.push("size");
			base.__hx_getFields(baseArr);
		}
		
	}

	/// <summary>
	/// Constructor function for the Building battle type. It is held as one shared instance in
	/// __hx_current and registered in ctorMap by the MapObjectDef static constructor.
	/// </summary>
	public class MapObjectDef_Anon_184__Fun : haxe.lang.Function
	{
		public MapObjectDef_Anon_184__Fun() : base(3, 0)
		{
		}
		
		public static MapObjectDef_Anon_184__Fun __hx_current;
		
		/// <summary>
		/// Unpacks three arguments in the (definition, state, id) order that createInstance uses.
		/// Each dynamic slot is used unless it is Runtime.undefined, in which case the double slot
		/// is used. A boxed double cast to MapObjectDef or ObjectState would fail, so the first two
		/// arguments must arrive as objects.
		/// </summary>
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			global::evtedor.battle.MapObjectDef o = ((global::evtedor.battle.MapObjectDef) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (((double) (__fn_float1) ))) : __fn_dyn1) );
			global::evtedor.battle.ObjectState state1 = ((global::evtedor.battle.ObjectState) (__fn_dyn2 == global::haxe.lang.Runtime.undefined ? ((object) (((double) (__fn_float2) ))) : __fn_dyn2) );
			// The id comes through the double slot from createInstance: 7.0 with an undefined
			// dynamic slot becomes 7 by truncation.
			int id = ( __fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((int) (__fn_float3) ) : global::haxe.lang.Runtime.toInt(__fn_dyn3) );
			return ((object) (new global::evtedor.battle.entities.Building(o, state1, id)) );
		}
		
	}

}
