/*
 * Holds a stun timer for one target and several battle definition records (map, contour, action,
 * action level, entity) that are filled from data, adjusted by an init pass, and written to or
 * read from haxe serialization streams. Stun.add reads the current battle time from
 * State.instance, only ever extends the stun end time, and tells the target when a new stun window
 * opens. MapDef.init passes the same Defs to ContourDef.init on its main contour, its optional
 * wasteland contours and its deploy contours. ContourDef.init scales vertices by 8 in place and
 * records bounds, and the getReal methods divide by 8 again. ActionDef.init rescales spread, links
 * each ActionLevelDef to the level visited before it, and takes a damage source id from a counter
 * on Defs. Every class also answers the haxe runtime's dynamic get, set and invoke calls by hashed
 * field name.
 */
namespace evtedor.battle.components
{
	/// <summary>
	/// Tracks one stun window for a target that may be null. endTime uses the same units as
	/// State.instance.time, and startTime records the time at which the current window opened.
	/// </summary>
	public class Stun : global::haxe.lang.HxObject
	{
		
		/// <summary>
		/// Leaves every field at its default value: target stays null and both times stay 0,
		/// because the static constructor body is not run.
		/// </summary>
		public Stun(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Delegates to the static constructor body. target may be null, and add then skips both
		/// the canStun check and the enterStun call.
		/// </summary>
		public Stun(global::evtedor.battle.components.Stunnable target) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.components.Stun.__hx_ctor_rambo_battle_components_Stun(this, target);
		}
		
		
		/// <summary>
		/// endTime starts at 0, so the first add made at a State time of 0 or more sees no active
		/// stun and opens a new window.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_components_Stun(global::evtedor.battle.components.Stun __hx_this, global::evtedor.battle.components.Stunnable target)
		{
			__hx_this.endTime = 0;
			__hx_this.target = target;
		}
		
		
		/// <summary>
		/// State time at which the target last entered stun. It stays 0 until an add with a
		/// non-null target opens a window.
		/// </summary>
		public int startTime;
		
		public int endTime;
		
		public global::evtedor.battle.components.Stunnable target;
		
		/// <summary>
		/// Raises the stun end to endTime and never lowers it. Example: at time 100 with endTime
		/// 150, add(120) finds hadStun true, keeps 150 and does not call enterStun. At time 160,
		/// add(200) finds hadStun false because 150 &gt; 160 fails, so it sets endTime to 200, sets
		/// startTime to 160 and calls enterStun once.
		/// </summary>
		public virtual void add(int endTime)
		{
			// A target whose canStun returns false leaves every field unchanged, including
			// endTime, so a refused stun does not extend an active one.
			if (( this.target != default(global::evtedor.battle.components.Stunnable) ) && ( ! ( this.target.canStun() ) )) 
			{
				return;
			}
			
			// hadStun has to be read before endTime is raised. If the order were reversed, a fresh
			// stun would already look active and enterStun would never fire.
			bool hadStun = this.endTime > global::evtedor.battle.State.instance.time;
			if (endTime > this.endTime) 
			{
				this.endTime = endTime;
			}
			
			// enterStun fires only on the change from not stunned to stunned. Later adds during
			// the same window only move endTime. With a null target, startTime is not updated
			// either.
			if (( ( ! ( hadStun ) ) && ( this.target != default(global::evtedor.battle.components.Stunnable) ) )) 
			{
				this.startTime = global::evtedor.battle.State.instance.time;
				this.target.enterStun();
			}
			
		}
		
		
		/// <summary>
		/// Numeric setter for dynamic access. endTime and startTime are set through an int cast,
		/// which truncates the double (7.9 becomes 7). Any other hash is passed to the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			switch (hash)
			{
				case 790726024:
				{
					this.endTime = ((int) (value) );
					return value;
				}
				
				
				case 99632527:
				{
					this.startTime = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Object setter for dynamic access. target is cast directly, so a value of another type
		/// throws InvalidCastException. The two int fields are converted with Runtime.toInt, and
		/// unknown hashes are passed to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 116192081:
				{
					this.target = ((global::evtedor.battle.components.Stunnable) (value) );
					return value;
				}
				
				
				case 790726024:
				{
					this.endTime = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 99632527:
				{
					this.startTime = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// For the hash of add, returns a Closure bound to this instance so a dynamic caller can
		/// invoke add later. Field hashes return the current values, with the ints boxed.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 4846113:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "add", 4846113)) );
				}
				
				
				case 116192081:
				{
					return ((global::evtedor.battle.components.Stunnable) (this.target) );
				}
				
				
				case 790726024:
				{
					return this.endTime;
				}
				
				
				case 99632527:
				{
					return this.startTime;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the two int time fields widened to double for numeric dynamic reads. The target
		/// field is not available on this path and falls through to the base class.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			switch (hash)
			{
				case 790726024:
				{
					return ((double) (this.endTime) );
				}
				
				
				case 99632527:
				{
					return ((double) (this.startTime) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Converts the first dynamic argument with Runtime.toInt before calling add, and returns
		/// null because add has no result. Extra arguments are ignored.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 4846113:
				{
					this.add(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Appends this class's three field names first and then lets the base class add its own
		/// names to the same array.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("target");
			baseArr.push("endTime");
			baseArr.push("startTime");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}


namespace evtedor.battle
{
	/// <summary>
	/// Describes a battle map: one main contour, an optional array of wasteland contours, an array
	/// of deploy contours, a selfdeployed list, and strings for the deploy transport, terrain type,
	/// prefab and ambient.
	/// </summary>
	public class MapDef : global::haxe.lang.HxObject
	{
		
		/// <summary>
		/// Leaves selfdeployed null, unlike the parameterless constructor.
		/// </summary>
		public MapDef(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Sets selfdeployed to an empty Array. All other fields stay null until they are set
		/// dynamically or read by hxUnserialize.
		/// </summary>
		public MapDef() : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.MapDef.__hx_ctor_rambo_battle_MapDef(this);
		}
		
		
		/// <summary>
		/// Only selfdeployed gets a value here; the contours must be assigned before init is
		/// called.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_MapDef(global::evtedor.battle.MapDef __hx_this)
		{
			__hx_this.selfdeployed = new global::haxe.root.Array(new object[]{});
		}
		
		
		/// <summary>
		/// Prepares every contour this map owns with the same defs. contour and deploy are
		/// dereferenced without null checks, so both must be set before this call. Each ContourDef
		/// scales in place, so this method is meant to run once per loaded map.
		/// </summary>
		public virtual void init(global::evtedor.battle.Defs defs)
		{
			this.contour.init(defs);
			// wasteland is the only contour array checked for null here; a map without it simply
			// skips this loop.
			if (this.wasteland != default(global::evtedor.battle.ContourDef[])) 
			{
				{
					int _g = 0;
					global::evtedor.battle.ContourDef[] _g1 = this.wasteland;
					while (_g < _g1.Length)
					{
						global::evtedor.battle.ContourDef v = _g1[_g];
						_g++;
						v.init(defs);
					}
					
				}
				
			}
			
			{
				// deploy is iterated without a null check, so a map whose deploy array was never
				// set throws here.
				int _g2 = 0;
				global::evtedor.battle.ContourDef[] _g11 = this.deploy;
				while (_g2 < _g11.Length)
				{
					global::evtedor.battle.ContourDef v1 = _g11[_g2];
					_g2++;
					v1.init(defs);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Untyped haxe Array. Its contents are serialized as they are and never inspected in this
		/// class.
		/// </summary>
		public global::haxe.root.Array selfdeployed;
		
		public string deployTransport;
		
		public global::evtedor.battle.ContourDef contour;
		
		public global::evtedor.battle.ContourDef[] wasteland;
		
		public global::evtedor.battle.ContourDef[] deploy;
		
		public string terrainType;
		
		public string prefab;
		
		public string ambient;
		
		/// <summary>
		/// Writes eight values in a fixed order that hxUnserialize reads back in the same order, so
		/// adding or reordering a field means changing both methods. The contour arrays are
		/// converted to haxe Arrays through Vector toArray, and a null array is written as null.
		/// </summary>
		public virtual void hxSerialize(global::haxe.Serializer s)
		{
			s.serialize(this.selfdeployed);
			s.serialize(this.deployTransport);
			s.serialize(this.contour);
			s.serialize(( (this.wasteland == default(global::evtedor.battle.ContourDef[])) ? default(global::haxe.root.Array) : global::haxe.ds._Vector.Vector_Impl_.toArray<global::evtedor.battle.ContourDef>(this.wasteland) ));
			s.serialize(( (this.deploy == default(global::evtedor.battle.ContourDef[])) ? default(global::haxe.root.Array) : global::haxe.ds._Vector.Vector_Impl_.toArray<global::evtedor.battle.ContourDef>(this.deploy) ));
			s.serialize(this.terrainType);
			s.serialize(this.prefab);
			s.serialize(this.ambient);
		}
		
		
		/// <summary>
		/// Reads the values in the order hxSerialize wrote them. Each contour list is rebuilt as a
		/// ContourDef array of the same length, and a null Array gives a null field. The direct
		/// casts throw InvalidCastException if the stream holds another type at that position.
		/// </summary>
		public virtual void hxUnserialize(global::haxe.Unserializer s)
		{
			this.selfdeployed = ((global::haxe.root.Array) (s.unserialize()) );
			this.deployTransport = global::haxe.lang.Runtime.toString(s.unserialize());
			this.contour = ((global::evtedor.battle.ContourDef) (s.unserialize()) );
			// The same null-or-copy step is repeated for deploy below. Only the target field
			// differs.
			global::evtedor.battle.ContourDef[] __temp_wasteland5 = default(global::evtedor.battle.ContourDef[]);
			object __temp_iarg296 = s.unserialize();
			global::haxe.root.Array @is = ((global::haxe.root.Array) (__temp_iarg296) );
			if (( @is == default(global::haxe.root.Array) )) 
			{
				__temp_wasteland5 = default(global::evtedor.battle.ContourDef[]);
			}
			else
			{
				// Copies element by element with a cast, because the stream yields an untyped
				// Array and the field is a typed C# array.
				global::evtedor.battle.ContourDef[] @vec = new global::evtedor.battle.ContourDef[@is.length];
				{
					int _g1 = 0;
					int _g = @is.length;
					while (_g1 < _g)
					{
						int n = _g1++;
						@vec[n] = ((global::evtedor.battle.ContourDef) (@is.__get(n)) );
					}
					
				}
				
				__temp_wasteland5 = @vec;
			}
			
			this.wasteland = __temp_wasteland5;
			global::evtedor.battle.ContourDef[] __temp_deploy6 = default(global::evtedor.battle.ContourDef[]);
			object __temp_iarg297 = s.unserialize();
			global::haxe.root.Array is1 = ((global::haxe.root.Array) (__temp_iarg297) );
			if (( is1 == default(global::haxe.root.Array) )) 
			{
				__temp_deploy6 = default(global::evtedor.battle.ContourDef[]);
			}
			else
			{
				// Same copy as for wasteland: length taken from the Array, and each element cast
				// to ContourDef.
				global::evtedor.battle.ContourDef[] vec1 = new global::evtedor.battle.ContourDef[is1.length];
				{
					int _g11 = 0;
					int _g2 = is1.length;
					while (_g11 < _g2)
					{
						int n1 = _g11++;
						vec1[n1] = ((global::evtedor.battle.ContourDef) (is1.__get(n1)) );
					}
					
				}
				
				__temp_deploy6 = vec1;
			}
			
			this.deploy = __temp_deploy6;
			this.terrainType = global::haxe.lang.Runtime.toString(s.unserialize());
			this.prefab = global::haxe.lang.Runtime.toString(s.unserialize());
			this.ambient = global::haxe.lang.Runtime.toString(s.unserialize());
		}
		
		
		/// <summary>
		/// Object setter for dynamic access. String fields go through Runtime.toString, while the
		/// contour and array fields are cast directly. There is no numeric setter override because
		/// this class has no numeric fields.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 159488024:
				{
					this.ambient = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 783733380:
				{
					this.prefab = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 1966229775:
				{
					this.terrainType = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 1837295143:
				{
					this.deploy = ((global::evtedor.battle.ContourDef[]) (value) );
					return value;
				}
				
				
				case 956620229:
				{
					this.wasteland = ((global::evtedor.battle.ContourDef[]) (value) );
					return value;
				}
				
				
				case 427764186:
				{
					this.contour = ((global::evtedor.battle.ContourDef) (value) );
					return value;
				}
				
				
				case 1934281858:
				{
					this.deployTransport = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 218058194:
				{
					this.selfdeployed = ((global::haxe.root.Array) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Three hashes return closures bound to hxUnserialize, hxSerialize and init. The rest
		/// return the current field values, and unknown hashes go to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 112843575:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "hxUnserialize", 112843575)) );
				}
				
				
				case 336134320:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "hxSerialize", 336134320)) );
				}
				
				
				case 1169898256:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "init", 1169898256)) );
				}
				
				
				case 159488024:
				{
					return ((string) (this.ambient) );
				}
				
				
				case 783733380:
				{
					return ((string) (this.prefab) );
				}
				
				
				case 1966229775:
				{
					return ((string) (this.terrainType) );
				}
				
				
				case 1837295143:
				{
					return ((global::evtedor.battle.ContourDef[]) (this.deploy) );
				}
				
				
				case 956620229:
				{
					return ((global::evtedor.battle.ContourDef[]) (this.wasteland) );
				}
				
				
				case 427764186:
				{
					return ((global::evtedor.battle.ContourDef) (this.contour) );
				}
				
				
				case 1934281858:
				{
					return ((string) (this.deployTransport) );
				}
				
				
				case 218058194:
				{
					return ((global::haxe.root.Array) (this.selfdeployed) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Casts the first dynamic argument to the parameter type of the chosen method and returns
		/// null, since none of the three methods has a result.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 112843575:
				{
					this.hxUnserialize(((global::haxe.Unserializer) (dynargs[0]) ));
					break;
				}
				
				
				case 336134320:
				{
					this.hxSerialize(((global::haxe.Serializer) (dynargs[0]) ));
					break;
				}
				
				
				case 1169898256:
				{
					this.init(((global::evtedor.battle.Defs) (dynargs[0]) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Lists the eight field names of this class before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("ambient");
			baseArr.push("prefab");
			baseArr.push("terrainType");
			baseArr.push("deploy");
			baseArr.push("wasteland");
			baseArr.push("contour");
			baseArr.push("deployTransport");
			baseArr.push("selfdeployed");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}


namespace evtedor.battle
{
	/// <summary>
	/// A polygon made of Vec2 vertices, with an axis-aligned bounding box in min and max. init
	/// scales the vertices by 8 in place and sets inited. The getReal methods divide by 8d to
	/// return Vec2f values in the original input units.
	/// </summary>
	public class ContourDef : global::haxe.lang.HxObject
	{
		
		public ContourDef(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ContourDef() : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.ContourDef.__hx_ctor_rambo_battle_ContourDef(this);
		}
		
		
		/// <summary>
		/// min and max start at (0,0) and inited starts false, so getRealVerts returns unscaled
		/// coordinates until init has run.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_ContourDef(global::evtedor.battle.ContourDef __hx_this)
		{
			__hx_this.inited = false;
			__hx_this.max = new global::evtedor.battle.Vec2(0, 0);
			__hx_this.min = new global::evtedor.battle.Vec2(0, 0);
		}
		
		
		/// <summary>
		/// Array of Vec2 objects. init changes these objects in place, so any other holder of the
		/// same Vec2 instances also sees the scaled values.
		/// </summary>
		public global::haxe.root.Array verts;
		
		public global::evtedor.battle.Vec2 min;
		
		public global::evtedor.battle.Vec2 max;
		
		/// <summary>
		/// Set by init and checked by getRealVerts to decide whether to divide by 8.
		/// </summary>
		public bool inited;
		
		/// <summary>
		/// Needs at least one vertex, because index 0 seeds the bounds. defs is not read. Example:
		/// vertices (1,2) and (3,-1) become (8,16) and (24,-8), so min is (8,-8) and max is
		/// (24,16).
		/// </summary>
		public virtual void init(global::evtedor.battle.Defs defs)
		{
			// min and max are new Vec2 objects built from the first vertex before it is scaled,
			// multiplied by 8. They therefore equal that vertex after scaling, but they are not
			// the same objects as it, so later changes to the bounds never move a vertex.
			this.min = new global::evtedor.battle.Vec2(((global::evtedor.battle.Vec2) (this.verts.__get(0)) ).x * 8, ((global::evtedor.battle.Vec2) (this.verts.__get(0)) ).y * 8);
			this.max = new global::evtedor.battle.Vec2(((global::evtedor.battle.Vec2) (this.verts.__get(0)) ).x * 8, ((global::evtedor.battle.Vec2) (this.verts.__get(0)) ).y * 8);
			{
				int _g = 0;
				global::haxe.root.Array _g1 = this.verts;
				while (_g < _g1.length)
				{
					global::evtedor.battle.Vec2 v = ((global::evtedor.battle.Vec2) (_g1.__get(_g)) );
					_g++;
					{
						// Scales in place. A second init call multiplies every vertex by 8 again
						// and recomputes the bounds from the larger values, so init must run once
						// per contour.
						v.x *= 8;
						v.y *= 8;
						{
							// _g2 refers to the same object as this.min, so these assignments
							// update the stored bounds directly.
							global::evtedor.battle.Vec2 _g2 = this.min;
							if (( v.x < _g2.x )) 
							{
								_g2.x = v.x;
							}
							
							if (( v.y < _g2.y )) 
							{
								_g2.y = v.y;
							}
							
						}
						
						{
							// _g3 refers to the same object as this.max, so these assignments
							// update the stored bounds directly.
							global::evtedor.battle.Vec2 _g3 = this.max;
							if (( v.x > _g3.x )) 
							{
								_g3.x = v.x;
							}
							
							if (( v.y > _g3.y )) 
							{
								_g3.y = v.y;
							}
							
						}
						
					}
					
				}
				
			}
			
			// From this point on, getRealVerts divides every vertex by 8.
			this.inited = true;
		}
		
		
		/// <summary>
		/// Builds a new Array of Vec2f without changing verts. After init, each coordinate is
		/// divided by 8d, so (24,-8) becomes (3,-1). Before init, the raw values are copied as they
		/// are. The coordinates are passed to Vec2f as boxed objects.
		/// </summary>
		public virtual global::haxe.root.Array getRealVerts()
		{
			global::haxe.root.Array verts = new global::haxe.root.Array();
			{
				int _g = 0;
				global::haxe.root.Array _g1 = this.verts;
				while (_g < _g1.length)
				{
					global::evtedor.battle.Vec2 pos = ((global::evtedor.battle.Vec2) (_g1.__get(_g)) );
					_g++;
					verts.push((( this.inited ) ? (new global::evtedor.battle.Vec2f(((object) (pos.x / 8d) ), ((object) (pos.y / 8d) ))) : (new global::evtedor.battle.Vec2f(((object) (pos.x) ), ((object) (pos.y) )))));
				}
				
			}
			
			return verts;
		}
		
		
		/// <summary>
		/// Divides by 8 without checking inited, unlike getRealVerts. Before init this returns
		/// (0,0), taken from the initial min.
		/// </summary>
		public virtual global::evtedor.battle.Vec2f getRealMin()
		{
			return new global::evtedor.battle.Vec2f(((object) (this.min.x / 8d) ), ((object) (this.min.y / 8d) ));
		}
		
		
		/// <summary>
		/// Same as getRealMin but for max. Before init it returns (0,0).
		/// </summary>
		public virtual global::evtedor.battle.Vec2f getRealMax()
		{
			return new global::evtedor.battle.Vec2f(((object) (this.max.x / 8d) ), ((object) (this.max.y / 8d) ));
		}
		
		
		/// <summary>
		/// Object setter for dynamic access. inited goes through Runtime.toBool, and the vector and
		/// array fields are cast directly.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 390887279:
				{
					this.inited = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
				case 5442212:
				{
					this.max = ((global::evtedor.battle.Vec2) (value) );
					return value;
				}
				
				
				case 5443986:
				{
					this.min = ((global::evtedor.battle.Vec2) (value) );
					return value;
				}
				
				
				case 878831266:
				{
					this.verts = ((global::haxe.root.Array) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Four hashes return closures for the three getReal methods and init. The rest return the
		/// field values.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1467476976:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getRealMax", 1467476976)) );
				}
				
				
				case 1467478750:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getRealMin", 1467478750)) );
				}
				
				
				case 1199223534:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getRealVerts", 1199223534)) );
				}
				
				
				case 1169898256:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "init", 1169898256)) );
				}
				
				
				case 390887279:
				{
					return ((bool) (this.inited) );
				}
				
				
				case 5442212:
				{
					return ((global::evtedor.battle.Vec2) (this.max) );
				}
				
				
				case 5443986:
				{
					return ((global::evtedor.battle.Vec2) (this.min) );
				}
				
				
				case 878831266:
				{
					return ((global::haxe.root.Array) (this.verts) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// The three getters return their results through the dynamic call, and init returns null.
		/// init casts its first argument to Defs.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 1467476976:
				{
					return this.getRealMax();
				}
				
				
				case 1467478750:
				{
					return this.getRealMin();
				}
				
				
				case 1199223534:
				{
					return this.getRealVerts();
				}
				
				
				case 1169898256:
				{
					this.init(((global::evtedor.battle.Defs) (dynargs[0]) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Lists the four field names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("inited");
			baseArr.push("max");
			baseArr.push("min");
			baseArr.push("verts");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}


namespace evtedor.battle
{
	/// <summary>
	/// Definition of one battle action: cost and cost increment, delay, spread, period, move and
	/// shot speedups, an optional unit name, levels keyed by int, and a damage source id that init
	/// assigns.
	/// </summary>
	public class ActionDef : global::haxe.lang.HxObject
	{
		
		public ActionDef(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ActionDef() : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.ActionDef.__hx_ctor_rambo_battle_ActionDef(this);
		}
		
		
		/// <summary>
		/// Every int field starts at 0 and unit starts null. name and levels stay null until they
		/// are set.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_ActionDef(global::evtedor.battle.ActionDef __hx_this)
		{
			__hx_this.damageSource = 0;
			__hx_this.unit = default(string);
			__hx_this.shotSpeedup = 0;
			__hx_this.moveSpeedup = 0;
			__hx_this.period = 0;
			__hx_this.spread = 0;
			__hx_this.delay = 0;
			__hx_this.costInc = 0;
			__hx_this.cost = 0;
		}
		
		
		public int cost;
		
		public int costInc;
		
		public int delay;
		
		public int spread;
		
		public int period;
		
		public int moveSpeedup;
		
		public int shotSpeedup;
		
		public string unit;
		
		public global::haxe.ds.IntMap levels;
		
		public string name;
		
		public int damageSource;
		
		/// <summary>
		/// Records name, rescales spread, links the levels, and then takes a new damage source id.
		/// Example: spread 50 becomes 50*8/100 = 4, and spread 30 becomes 240/100 = 2 because
		/// integer division truncates. Running init twice rescales spread again and takes a second
		/// id.
		/// </summary>
		public virtual void init(string name, global::evtedor.battle.Defs defs)
		{
			this.name = name;
			// Multiplying before dividing keeps precision. With the division done first, 30/100
			// would already be 0.
			this.spread = this.spread * 8 / 100;
			if (this.levels != default(global::haxe.ds.IntMap)) 
			{
				// prev starts null, so the first level visited inherits nothing. Each later level
				// sees the level that the map's value iterator yielded just before it, and this
				// code does not sort the levels by key.
				global::evtedor.battle.ActionLevelDef prev = default(global::evtedor.battle.ActionLevelDef);
				object _g_value = new global::haxe.ds._IntMap.IntMapValueIterator(( (global::haxe.ds.IntMap) (((object) (this.levels) )) ));
				// The iterator is driven through Runtime.callField using the names hasNext and
				// next, rather than through typed calls.
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(_g_value, "hasNext", 407283053, default(object[]))))
				{
					global::evtedor.battle.ActionLevelDef l = ((global::evtedor.battle.ActionLevelDef) (global::haxe.lang.Runtime.callField(_g_value, "next", 1224901875, default(object[]))) );
					l.init(prev);
					prev = l;
				}
				
			}
			
			// Post-increment: this action takes the counter's current value and Defs moves on by
			// one. For example, a counter at 5 gives damageSource 5 and leaves the counter at 6,
			// so each init call uses a distinct id.
			this.damageSource = defs.nextDamageSourceId++;
		}
		
		
		/// <summary>
		/// Writes eleven values in the order hxUnserialize reads them, with name first. If init has
		/// already run, the stored spread is the scaled value and damageSource is the assigned id,
		/// and both are restored in that form.
		/// </summary>
		public virtual void hxSerialize(global::haxe.Serializer s)
		{
			s.serialize(this.name);
			s.serialize(((object) (this.cost) ));
			s.serialize(((object) (this.costInc) ));
			s.serialize(((object) (this.delay) ));
			s.serialize(((object) (this.spread) ));
			s.serialize(((object) (this.period) ));
			s.serialize(((object) (this.moveSpeedup) ));
			s.serialize(((object) (this.shotSpeedup) ));
			s.serialize(this.unit);
			s.serialize(this.levels);
			s.serialize(((object) (this.damageSource) ));
		}
		
		
		/// <summary>
		/// Reads the values in the order hxSerialize wrote them. Ints go through Runtime.toInt, and
		/// levels is cast directly to IntMap.
		/// </summary>
		public virtual void hxUnserialize(global::haxe.Unserializer s)
		{
			this.name = global::haxe.lang.Runtime.toString(s.unserialize());
			this.cost = ((int) (global::haxe.lang.Runtime.toInt(s.unserialize())) );
			this.costInc = ((int) (global::haxe.lang.Runtime.toInt(s.unserialize())) );
			this.delay = ((int) (global::haxe.lang.Runtime.toInt(s.unserialize())) );
			this.spread = ((int) (global::haxe.lang.Runtime.toInt(s.unserialize())) );
			this.period = ((int) (global::haxe.lang.Runtime.toInt(s.unserialize())) );
			this.moveSpeedup = ((int) (global::haxe.lang.Runtime.toInt(s.unserialize())) );
			this.shotSpeedup = ((int) (global::haxe.lang.Runtime.toInt(s.unserialize())) );
			this.unit = global::haxe.lang.Runtime.toString(s.unserialize());
			this.levels = ((global::haxe.ds.IntMap) (s.unserialize()) );
			this.damageSource = ((int) (global::haxe.lang.Runtime.toInt(s.unserialize())) );
		}
		
		
		/// <summary>
		/// Numeric setter for dynamic access, covering only the eight int fields. Each one is set
		/// through an int cast that truncates the double.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			switch (hash)
			{
				case 574960298:
				{
					this.damageSource = ((int) (value) );
					return value;
				}
				
				
				case 296252360:
				{
					this.shotSpeedup = ((int) (value) );
					return value;
				}
				
				
				case 958424721:
				{
					this.moveSpeedup = ((int) (value) );
					return value;
				}
				
				
				case 991650049:
				{
					this.period = ((int) (value) );
					return value;
				}
				
				
				case 1133691507:
				{
					this.spread = ((int) (value) );
					return value;
				}
				
				
				case 1462163331:
				{
					this.delay = ((int) (value) );
					return value;
				}
				
				
				case 2053321873:
				{
					this.costInc = ((int) (value) );
					return value;
				}
				
				
				case 1103412813:
				{
					this.cost = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Object setter for dynamic access. Ints go through Runtime.toInt, name and unit go
		/// through Runtime.toString, and levels is cast directly.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 574960298:
				{
					this.damageSource = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 609205871:
				{
					this.levels = ((global::haxe.ds.IntMap) (value) );
					return value;
				}
				
				
				case 1302973060:
				{
					this.unit = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 296252360:
				{
					this.shotSpeedup = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 958424721:
				{
					this.moveSpeedup = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 991650049:
				{
					this.period = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1133691507:
				{
					this.spread = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1462163331:
				{
					this.delay = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 2053321873:
				{
					this.costInc = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1103412813:
				{
					this.cost = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1224700491:
				{
					this.name = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns closures for hxUnserialize, hxSerialize and init, and the current values for the
		/// fields. Int fields are returned boxed.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 112843575:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "hxUnserialize", 112843575)) );
				}
				
				
				case 336134320:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "hxSerialize", 336134320)) );
				}
				
				
				case 1169898256:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "init", 1169898256)) );
				}
				
				
				case 574960298:
				{
					return this.damageSource;
				}
				
				
				case 609205871:
				{
					return ((global::haxe.ds.IntMap) (this.levels) );
				}
				
				
				case 1302973060:
				{
					return ((string) (this.unit) );
				}
				
				
				case 296252360:
				{
					return this.shotSpeedup;
				}
				
				
				case 958424721:
				{
					return this.moveSpeedup;
				}
				
				
				case 991650049:
				{
					return this.period;
				}
				
				
				case 1133691507:
				{
					return this.spread;
				}
				
				
				case 1462163331:
				{
					return this.delay;
				}
				
				
				case 2053321873:
				{
					return this.costInc;
				}
				
				
				case 1103412813:
				{
					return this.cost;
				}
				
				
				case 1224700491:
				{
					return ((string) (this.name) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the eight int fields widened to double. name, unit and levels fall through to
		/// the base class on this path.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			switch (hash)
			{
				case 574960298:
				{
					return ((double) (this.damageSource) );
				}
				
				
				case 296252360:
				{
					return ((double) (this.shotSpeedup) );
				}
				
				
				case 958424721:
				{
					return ((double) (this.moveSpeedup) );
				}
				
				
				case 991650049:
				{
					return ((double) (this.period) );
				}
				
				
				case 1133691507:
				{
					return ((double) (this.spread) );
				}
				
				
				case 1462163331:
				{
					return ((double) (this.delay) );
				}
				
				
				case 2053321873:
				{
					return ((double) (this.costInc) );
				}
				
				
				case 1103412813:
				{
					return ((double) (this.cost) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// init expects two dynamic arguments: the name, converted with Runtime.toString, and the
		/// Defs, cast directly. The serialization methods take one argument each.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 112843575:
				{
					this.hxUnserialize(((global::haxe.Unserializer) (dynargs[0]) ));
					break;
				}
				
				
				case 336134320:
				{
					this.hxSerialize(((global::haxe.Serializer) (dynargs[0]) ));
					break;
				}
				
				
				case 1169898256:
				{
					this.init(global::haxe.lang.Runtime.toString(dynargs[0]), ((global::evtedor.battle.Defs) (dynargs[1]) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Lists the eleven field names of this class before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("damageSource");
			baseArr.push("levels");
			baseArr.push("unit");
			baseArr.push("shotSpeedup");
			baseArr.push("moveSpeedup");
			baseArr.push("period");
			baseArr.push("spread");
			baseArr.push("delay");
			baseArr.push("costInc");
			baseArr.push("cost");
			baseArr.push("name");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}


namespace evtedor.battle
{
	/// <summary>
	/// One level of an action, with int values for duration, cooldown, damage, count and range.
	/// </summary>
	public class ActionLevelDef : global::haxe.lang.HxObject
	{
		
		public ActionLevelDef(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ActionLevelDef() : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.ActionLevelDef.__hx_ctor_rambo_battle_ActionLevelDef(this);
		}
		
		
		/// <summary>
		/// All five ints start at 0. A count of 0 is what lets init inherit the previous level's
		/// count.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_ActionLevelDef(global::evtedor.battle.ActionLevelDef __hx_this)
		{
			__hx_this.range = 0;
			__hx_this.count = 0;
			__hx_this.damage = 0;
			__hx_this.cooldown = 0;
			__hx_this.duration = 0;
		}
		
		
		public int duration;
		
		public int cooldown;
		
		public int damage;
		
		public int count;
		
		public int range;
		
		/// <summary>
		/// Multiplies damage by 100, so 7 becomes 700, and a second call would multiply it again.
		/// Example of count chaining: levels visited with counts 3, 0, 0 end up as 3, 3, 3, because
		/// each level inherits from a previous level that has already inherited.
		/// </summary>
		public virtual void init(global::evtedor.battle.ActionLevelDef prev)
		{
			this.damage *= 100;
			// Inherits only when the previous level's count is positive and this level's count is
			// exactly 0. A negative count, on either level, is never copied.
			if (( ( prev != default(global::evtedor.battle.ActionLevelDef) ) && ( ( prev.count > 0 ) && ( this.count == 0 ) ) )) 
			{
				this.count = prev.count;
			}
			
		}
		
		
		/// <summary>
		/// Numeric setter for the five int fields, each set through an int cast that truncates the
		/// double.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			switch (hash)
			{
				case 1679795645:
				{
					this.range = ((int) (value) );
					return value;
				}
				
				
				case 1248019663:
				{
					this.count = ((int) (value) );
					return value;
				}
				
				
				case 501518447:
				{
					this.damage = ((int) (value) );
					return value;
				}
				
				
				case 2040679339:
				{
					this.cooldown = ((int) (value) );
					return value;
				}
				
				
				case 344854356:
				{
					this.duration = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Object setter for the five int fields, each converted with Runtime.toInt.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 1679795645:
				{
					this.range = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1248019663:
				{
					this.count = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 501518447:
				{
					this.damage = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 2040679339:
				{
					this.cooldown = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 344854356:
				{
					this.duration = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// The init hash returns a bound Closure, and the field hashes return boxed ints.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1169898256:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "init", 1169898256)) );
				}
				
				
				case 1679795645:
				{
					return this.range;
				}
				
				
				case 1248019663:
				{
					return this.count;
				}
				
				
				case 501518447:
				{
					return this.damage;
				}
				
				
				case 2040679339:
				{
					return this.cooldown;
				}
				
				
				case 344854356:
				{
					return this.duration;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the five int fields widened to double.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			switch (hash)
			{
				case 1679795645:
				{
					return ((double) (this.range) );
				}
				
				
				case 1248019663:
				{
					return ((double) (this.count) );
				}
				
				
				case 501518447:
				{
					return ((double) (this.damage) );
				}
				
				
				case 2040679339:
				{
					return ((double) (this.cooldown) );
				}
				
				
				case 344854356:
				{
					return ((double) (this.duration) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Casts the first dynamic argument to ActionLevelDef, which may be null, before calling
		/// init, and returns null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 1169898256:
				{
					this.init(((global::evtedor.battle.ActionLevelDef) (dynargs[0]) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Lists the five field names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("range");
			baseArr.push("count");
			baseArr.push("damage");
			baseArr.push("cooldown");
			baseArr.push("duration");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}


namespace evtedor.battle
{
	/// <summary>
	/// Entity definition made of three strings: type, battleType and defId.
	/// </summary>
	public class EntityDef : global::haxe.lang.HxObject
	{
		
		public EntityDef(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public EntityDef() : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.EntityDef.__hx_ctor_evtedor_battle_EntityDef(this);
		}
		
		
		/// <summary>
		/// The body is empty, so all three strings stay null until init, a dynamic set or
		/// hxUnserialize fills them.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_EntityDef(global::evtedor.battle.EntityDef __hx_this)
		{
		}
		
		
		public string type;
		
		public string battleType;
		
		public string defId;
		
		/// <summary>
		/// Stores only the definition id. defs is not read, and type and battleType are left as
		/// they are.
		/// </summary>
		public virtual void init(string defId, global::evtedor.battle.Defs defs)
		{
			this.defId = defId;
		}
		
		
		/// <summary>
		/// Writes type, battleType and defId in that order, which hxUnserialize reads back in the
		/// same order.
		/// </summary>
		public virtual void hxSerialize(global::haxe.Serializer s)
		{
			s.serialize(this.type);
			s.serialize(this.battleType);
			s.serialize(this.defId);
		}
		
		
		/// <summary>
		/// Reads the three strings through Runtime.toString, in the order hxSerialize wrote them.
		/// </summary>
		public virtual void hxUnserialize(global::haxe.Unserializer s)
		{
			this.type = global::haxe.lang.Runtime.toString(s.unserialize());
			this.battleType = global::haxe.lang.Runtime.toString(s.unserialize());
			this.defId = global::haxe.lang.Runtime.toString(s.unserialize());
		}
		
		
		/// <summary>
		/// Object setter for the three string fields, each converted with Runtime.toString.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 1461859584:
				{
					this.defId = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 1517674514:
				{
					this.battleType = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 1292432058:
				{
					this.type = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns closures for hxUnserialize, hxSerialize and init, and the string values for the
		/// fields.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 112843575:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "hxUnserialize", 112843575)) );
				}
				
				
				case 336134320:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "hxSerialize", 336134320)) );
				}
				
				
				case 1169898256:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "init", 1169898256)) );
				}
				
				
				case 1461859584:
				{
					return ((string) (this.defId) );
				}
				
				
				case 1517674514:
				{
					return ((string) (this.battleType) );
				}
				
				
				case 1292432058:
				{
					return ((string) (this.type) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// init takes its id as the first argument, converted with Runtime.toString, and a Defs as
		/// the second. Every case returns null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 112843575:
				{
					this.hxUnserialize(((global::haxe.Unserializer) (dynargs[0]) ));
					break;
				}
				
				
				case 336134320:
				{
					this.hxSerialize(((global::haxe.Serializer) (dynargs[0]) ));
					break;
				}
				
				
				case 1169898256:
				{
					this.init(global::haxe.lang.Runtime.toString(dynargs[0]), ((global::evtedor.battle.Defs) (dynargs[1]) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Lists the three field names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("defId");
			baseArr.push("battleType");
			baseArr.push("type");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
