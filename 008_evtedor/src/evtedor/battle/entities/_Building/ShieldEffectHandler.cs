/*
 * Battle objects that share one global State.instance: a shield handler that turns armor bonus
 * changes into effect-state events, a base entity with an id, a position and a lazily created
 * flare list, a map object that builds its boxes from a grid position and a definition size, and
 * three after-hit processors (area damage, stat slows, chance stun) with one processHit signature.
 * Positions use units eight times finer than the coordinates sent to the event handler, so every
 * outgoing position is divided by 8. Each class also has hash-keyed __hx_ get, set, invoke and
 * getFields members that let the Haxe runtime reach fields and methods by name, and an unknown
 * hash is passed to the base class. The processors report through State.instance.eventHandler, use
 * nextFxId and the random seed held there, and return the damage they added, which is zero for
 * freeze and stun.
 */
namespace evtedor.battle.entities._Building
{
	/// <summary>
	/// Turns armor bonus changes on the object with this id into entering and leaving the Shield
	/// effect state; armor penalty changes send no event.
	/// </summary>
	public class ShieldEffectHandler : global::haxe.lang.HxObject, global::evtedor.battle.ArmorEffectHandler
	{

		/// <summary>
		/// Does no setup and leaves id at 0; the int constructor is the one that stores an id.
		/// </summary>
		public ShieldEffectHandler(global::haxe.lang.EmptyObject empty)
		{
		}

		public ShieldEffectHandler(int id)
		{
			unchecked
			{
				global::evtedor.battle.entities._Building.ShieldEffectHandler.__hx_ctor_rambo_battle_entities__Building_ShieldEffectHandler(this, id);
			}
		}

		/// <summary>
		/// Stores the id that is used as the object key in every event this handler sends.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_entities__Building_ShieldEffectHandler(global::evtedor.battle.entities._Building.ShieldEffectHandler __hx_this, int id)
		{
			__hx_this.id = id;
		}

		/// <summary>
		/// Sends one enter event per call and keeps no record of whether Shield is already active,
		/// so two gains without a loss send two enter events. The handler is read from
		/// State.instance at call time.
		/// </summary>
		public virtual void armorBonusGained()
		{
			unchecked
			{
				global::evtedor.battle.State.instance.eventHandler.ObjectEnterEffectState(this.id, global::evtedor.battle.EffectState.Shield);
			}
		}

		/// <summary>
		/// Counterpart of armorBonusGained with the same id and state, so a receiver can pair the
		/// two calls.
		/// </summary>
		public virtual void armorBonusLost()
		{
			unchecked
			{
				global::evtedor.battle.State.instance.eventHandler.ObjectLeaveEffectState(this.id, global::evtedor.battle.EffectState.Shield);
			}
		}

		/// <summary>
		/// Penalties have no shield effect; these two methods are empty so that the class can
		/// implement ArmorEffectHandler.
		/// </summary>
		public virtual void armorPenaltyGained()
		{
		}

		public virtual void armorPenaltyLost()
		{
		}

		/// <summary>
		/// Numeric set by hash: only id is handled here, and the int cast drops any fraction, so
		/// 3.9 becomes 3. Any other hash goes to HxObject.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties)
		{
			unchecked
			{
				int __temp_hash708 = hash;
				if (__temp_hash708 == 23515)
				{
					this.id = ((int) (value) );
					return value;
				}
				else
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
			}
		}

		/// <summary>
		/// Boxed set: id is converted with Runtime.toInt, and the boxed value passed in is returned
		/// as it came.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				int __temp_hash709 = hash;
				if (__temp_hash709 == 23515)
				{
					this.id = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				else
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
			}
		}

		/// <summary>
		/// Method hashes return a Closure bound to this instance; the id hash returns the boxed
		/// int.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 2013960910:
					{
						return new global::haxe.lang.Closure(this, "armorPenaltyLost", 2013960910);
					}
					
					case 1845241352:
					{
						return new global::haxe.lang.Closure(this, "armorPenaltyGained", 1845241352);
					}
					
					case 305947044:
					{
						return new global::haxe.lang.Closure(this, "armorBonusLost", 305947044);
					}
					
					case 1296944734:
					{
						return new global::haxe.lang.Closure(this, "armorBonusGained", 1296944734);
					}
					
					case 23515:
					{
						return this.id;
					}
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}

		/// <summary>
		/// Unboxed read for numeric fields; id is the only numeric field in this class.
		/// </summary>
		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties)
		{
			unchecked
			{
				int __temp_hash710 = hash;
				if (__temp_hash710 == 23515)
				{
					return ((double) (this.id) );
				}
				else
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}

		/// <summary>
		/// Calls one of the four armor methods by hash. None of them takes arguments, so dynargs is
		/// ignored and null is returned.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs)
		{
			unchecked
			{
				switch (hash)
				{
					case 2013960910:
					{
						this.armorPenaltyLost();
						break;
					}
					
					case 1845241352:
					{
						this.armorPenaltyGained();
						break;
					}
					
					case 305947044:
					{
						this.armorBonusLost();
						break;
					}
					
					case 1296944734:
					{
						this.armorBonusGained();
						break;
					}
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return default(object);
			}
		}

		/// <summary>
		/// Pushes id, then lets the base append its own names after it.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("id");
				base.__hx_getFields(baseArr);
			}
		}


		/// <summary>
		/// Object id sent with both shield events; it is set once, by the initializer.
		/// </summary>
		public int id;

	}
}
namespace evtedor.battle.entities
{
	/// <summary>
	/// Base for battle objects: an id, an integer position and an optional list of flares attached
	/// to the object.
	/// </summary>
	public class Entity : global::haxe.lang.HxObject, global::evtedor.battle.entities.IEntity, global::evtedor.battle.entities.IUnique, global::evtedor.battle.entities.IPlace
	{
		/// <summary>
		/// Does no setup, so flares stays null and id, posX and posY stay 0; MapObject goes through
		/// this path and then runs the static initializer itself.
		/// </summary>
		public Entity(global::haxe.lang.EmptyObject empty)
		{
			unchecked
			{
			}
		}

		public Entity(int id)
		{
			unchecked
			{
				global::evtedor.battle.entities.Entity.__hx_ctor_evtedor_battle_entities_Entity(this, id);
			}
		}

		/// <summary>
		/// Does the real setup. MapObject calls it from its own initializer because its constructor
		/// goes through the EmptyObject path. posX and posY are not set here and stay 0 unless a
		/// subclass assigns them.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_entities_Entity(global::evtedor.battle.entities.Entity __hx_this, int id)
		{
			__hx_this.flares = null;
			__hx_this.id = id;
		}

		/// <summary>
		/// Empty hooks for subclasses to override.
		/// </summary>
		public virtual void update()
		{
		}

		public virtual void deactivate()
		{
		}

		/// <summary>
		/// Creates the list on first use, so an entity with no flares holds null rather than an
		/// empty array. Adding the same flare twice stores it twice.
		/// </summary>
		public virtual void addFlare(global::evtedor.battle.Flare flare)
		{
			unchecked
			{
				if (this.flares == null)
				{
					this.flares = new global::haxe.root.Array<object>(((object[]) (new object[]{}) ));
				}
				
				this.flares.push(flare);
			}
		}

		/// <summary>
		/// Needs flares to be non-null, which holds only after addFlare has run at least once;
		/// Array.remove drops the first matching entry.
		/// </summary>
		public virtual void removeFlare(global::evtedor.battle.Flare flare)
		{
			unchecked
			{
				this.flares.remove(((object) (flare) ));
			}
		}

		/// <summary>
		/// Puts a fresh empty list in place before aborting the old entries, so any addFlare or
		/// removeFlare reached during an abort works on the new list and not on the snapshot being
		/// walked. If flares is null or empty, it does nothing and leaves the field as it is.
		/// </summary>
		public virtual void abortFlares()
		{
			unchecked
			{
				if (( ( this.flares != null ) && ( this.flares.length > 0 ) ))
				{
					global::haxe.root.Array<object> arr = this.flares;
					this.flares = new global::haxe.root.Array<object>(((object[]) (new object[]{}) ));
					int _g1 = 0;
					int _g = arr.length;
					while (( _g1 < _g ))
					{
						int i = _g1++;
						((global::evtedor.battle.Flare) (arr[i]) ).abort();
					}
					
				}
				
			}
		}

		/// <summary>
		/// Squared distance from a point to the square that reaches 4 units to each side of
		/// posX/posY; the result is 0 when the point is inside the square or on its edge. Each axis
		/// adds only the gap beyond the nearer side. Example: entity at (10,10) and point (20,13):
		/// maxX is 14, so dx is 6; 13 lies within 6..14, so y adds nothing; result 36.
		/// </summary>
		public virtual int pointDistSq(int posX, int posY)
		{
			unchecked
			{
				int minX = ( this.posX - 4 );
				int minY = ( this.posY - 4 );
				int maxX = ( this.posX + 4 );
				int maxY = ( this.posY + 4 );
				int distSq = 0;
				// The else-if leaves the x gap at 0 when posX lies between min and max inclusive.
				if (( posX < minX ))
				{
					int __temp_odecpt252 = ( minX - posX );
					distSq = ( __temp_odecpt252 * __temp_odecpt252 );
				}
				else
				{
					if (( posX > maxX ))
					{
						int __temp_odecpt253 = ( posX - maxX );
						distSq = ( __temp_odecpt253 * __temp_odecpt253 );
					}
					
				}
				
				// The y gap is added to the x term, so a point past a corner gets dx² + dy².
				if (( posY < minY ))
				{
					int __temp_odecpt254 = ( minY - posY );
					distSq = ( distSq + ( __temp_odecpt254 * __temp_odecpt254 ) );
				}
				else
				{
					if (( posY > maxY ))
					{
						int __temp_odecpt255 = ( posY - maxY );
						distSq = ( distSq + ( __temp_odecpt255 * __temp_odecpt255 ) );
					}
					
				}
				
				return distSq;
			}
		}

		/// <summary>
		/// Numeric set for id, posX and posY; the int cast drops any fraction.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1247577157:
					{
						this.posY = ((int) (value) );
						return value;
					}
					
					case 1247577156:
					{
						this.posX = ((int) (value) );
						return value;
					}
					
					case 23515:
					{
						this.id = ((int) (value) );
						return value;
					}
					
					default:
					{
						return base.__hx_setField_f(field, hash, value, handleProperties);
					}
					
				}
				
			}
		}

		/// <summary>
		/// Also accepts flares, cast straight to Array&lt;object&gt;; a value of any other type
		/// throws InvalidCastException.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 941752293:
					{
						this.flares = ((global::haxe.root.Array<object>) (value) );
						return value;
					}
					
					case 1247577157:
					{
						this.posY = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 1247577156:
					{
						this.posX = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 23515:
					{
						this.id = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				
			}
		}

		/// <summary>
		/// Methods come back as Closures bound to this instance; fields return their current values
		/// boxed.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 599202324:
					{
						return new global::haxe.lang.Closure(this, "pointDistSq", 599202324);
					}
					
					case 610018229:
					{
						return new global::haxe.lang.Closure(this, "abortFlares", 610018229);
					}
					
					case 12587498:
					{
						return new global::haxe.lang.Closure(this, "removeFlare", 12587498);
					}
					
					case 2078890733:
					{
						return new global::haxe.lang.Closure(this, "addFlare", 2078890733);
					}
					
					case 941752293:
					{
						return this.flares;
					}
					
					case 1006722100:
					{
						return new global::haxe.lang.Closure(this, "deactivate", 1006722100);
					}
					
					case 117802505:
					{
						return new global::haxe.lang.Closure(this, "update", 117802505);
					}
					
					case 1247577157:
					{
						return this.posY;
					}
					
					case 1247577156:
					{
						return this.posX;
					}
					
					case 23515:
					{
						return this.id;
					}
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}

		/// <summary>
		/// Numeric reads for the three int fields; flares has no numeric form and falls to the
		/// base.
		/// </summary>
		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1247577157:
					{
						return ((double) (this.posY) );
					}
					
					case 1247577156:
					{
						return ((double) (this.posX) );
					}
					
					case 23515:
					{
						return ((double) (this.id) );
					}
					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
					
				}
				
			}
		}

		/// <summary>
		/// pointDistSq is the only method here that returns a result, and its two arguments are
		/// converted with Runtime.toInt. The flare methods cast dynargs[0] to Flare. The void
		/// methods return null.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs)
		{
			unchecked
			{
				switch (hash)
				{
					case 599202324:
					{
						return this.pointDistSq(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					}
					
					case 610018229:
					{
						this.abortFlares();
						break;
					}
					
					case 12587498:
					{
						this.removeFlare(((global::evtedor.battle.Flare) (dynargs[0]) ));
						break;
					}
					
					case 2078890733:
					{
						this.addFlare(((global::evtedor.battle.Flare) (dynargs[0]) ));
						break;
					}
					
					case 1006722100:
					{
						this.deactivate();
						break;
					}
					
					case 117802505:
					{
						this.update();
						break;
					}
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return default(object);
			}
		}

		/// <summary>
		/// Names are pushed before the base call, so this class's fields come first in the list.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("flares");
				baseArr.push("posY");
				baseArr.push("posX");
				baseArr.push("id");
				base.__hx_getFields(baseArr);
			}
		}


		public int id;

		/// <summary>
		/// Centre position in the finer units; MapObject sets it to the centre of its box.
		/// </summary>
		public int posX;

		public int posY;

		/// <summary>
		/// Null until the first addFlare call.
		/// </summary>
		public global::haxe.root.Array<object> flares;

	}
}
namespace evtedor.battle.entities
{
	/// <summary>
	/// A placed object whose position comes from a grid state scaled by 8. It has an outer box
	/// (ext*) with half-size def.size/2 and an inner box 4 units smaller on each side.
	/// </summary>
	public class MapObject : global::evtedor.battle.entities.Entity
	{

		/// <summary>
		/// Does no setup, so def and stats stay null and every bound stays 0.
		/// </summary>
		public MapObject(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}

		/// <summary>
		/// Goes through Entity's EmptyObject constructor; the static initializer then does Entity's
		/// setup and its own in a single pass.
		/// </summary>
		public MapObject(global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState state, int id) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			unchecked
			{
				global::evtedor.battle.entities.MapObject.__hx_ctor_evtedor_battle_entities_MapObject(this, def, state, id);
			}
		}

		/// <summary>
		/// Derives all geometry from def.size and the state's grid position. Example: size 24 with
		/// state x=2, y=3 gives halfSize 12, posX 28, posY 36, an outer box of 16..40 by 24..48 and
		/// an inner box of 20..36 by 28..44. An odd size loses its remainder in the division, so 25
		/// behaves like 24.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_entities_MapObject(global::evtedor.battle.entities.MapObject __hx_this, global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState state, int id)
		{
			unchecked
			{
				// Must run first, because it sets id and clears flares, and the rest of this
				// method touches neither.
				global::evtedor.battle.entities.Entity.__hx_ctor_evtedor_battle_entities_Entity(__hx_this, id);
				__hx_this.def = def;
				// Integer division truncates. The field named size stores this half, not def.size.
				int halfSize = ( def.size / 2 );
				// Grid coordinates are scaled by 8 and shifted by the half-size, so posX/posY is
				// the centre of the box.
				__hx_this.posX = ( ( state.x * 8 ) + halfSize );
				__hx_this.posY = ( ( state.y * 8 ) + halfSize );
				__hx_this.size = halfSize;
				__hx_this.level = state.level;
				__hx_this.stateId = state.state;
				__hx_this.extMinX = ( __hx_this.posX - halfSize );
				__hx_this.extMinY = ( __hx_this.posY - halfSize );
				__hx_this.extMaxX = ( __hx_this.posX + halfSize );
				__hx_this.extMaxY = ( __hx_this.posY + halfSize );
				// The inner box moves in by 4 per side. With a size below 8 the inner min passes
				// the inner max: size 6 gives halfSize 3, so minX = posX + 1 lies above maxX =
				// posX - 1.
				__hx_this.minX = ( __hx_this.extMinX + 4 );
				__hx_this.minY = ( __hx_this.extMinY + 4 );
				__hx_this.maxX = ( __hx_this.extMaxX - 4 );
				__hx_this.maxY = ( __hx_this.extMaxY - 4 );
				// Stats start empty; the bonus from def and level is applied only when init runs.
				__hx_this.stats = new global::evtedor.battle.MapObjectStats();
				// The event is skipped when no handler is set, so objects can be created without
				// one.
				if (( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) ))
				{
					// extMin divided by 8 gives back the grid position, because the half-size is
					// added and then subtracted: (16/8, 24/8) = (2.0, 3.0) in the example above.
					global::evtedor.battle.State.instance.eventHandler.ObjectCreate(((string) (def.defId) ), id, __hx_this.level, ((string) (__hx_this.stateId) ), new global::evtedor.battle.Vec2f(((double) (( ((double) (__hx_this.extMinX) ) / ((double) (8) )) )), ((double) (( ((double) (__hx_this.extMinY) ) / ((double) (8) )) ))));
				}
				
			}
		}

		/// <summary>
		/// Applies the definition's bonus for the stored level to stats. It is separate from
		/// construction, and nothing here stops a second call from passing the same bonus to
		/// applyBonus again.
		/// </summary>
		public virtual void init()
		{
			unchecked
			{
				this.stats.applyBonus(this.def, this.level);
			}
		}

		/// <summary>
		/// Same point-to-box rule as Entity, but measured against the outer box instead of a fixed
		/// 4-unit square. Example: outer box 16..40 by 24..48 and point (10,50) give dx 6 and dy 2,
		/// so the result is 36 + 4 = 40.
		/// </summary>
		public override int pointDistSq(int posX, int posY)
		{
			unchecked
			{
				int minX = this.extMinX;
				int minY = this.extMinY;
				int maxX = this.extMaxX;
				int maxY = this.extMaxY;
				int distSq = 0;
				if (( posX < minX ))
				{
					int __temp_odecpt256 = ( minX - posX );
					distSq = ( __temp_odecpt256 * __temp_odecpt256 );
				}
				else
				{
					if (( posX > maxX ))
					{
						int __temp_odecpt257 = ( posX - maxX );
						distSq = ( __temp_odecpt257 * __temp_odecpt257 );
					}
					
				}
				
				if (( posY < minY ))
				{
					int __temp_odecpt258 = ( minY - posY );
					distSq = ( distSq + ( __temp_odecpt258 * __temp_odecpt258 ) );
				}
				else
				{
					if (( posY > maxY ))
					{
						int __temp_odecpt259 = ( posY - maxY );
						distSq = ( distSq + ( __temp_odecpt259 * __temp_odecpt259 ) );
					}
					
				}
				
				return distSq;
			}
		}

		/// <summary>
		/// Numeric set for the eight bounds, level and size; def, stats and stateId are not numeric
		/// and fall to the base. Changing one bound does not update the others or posX/posY.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1618338422:
					{
						this.extMaxY = ((int) (value) );
						return value;
					}
					
					case 1618338421:
					{
						this.extMaxX = ((int) (value) );
						return value;
					}
					
					case 1618734024:
					{
						this.extMinY = ((int) (value) );
						return value;
					}
					
					case 1618734023:
					{
						this.extMinX = ((int) (value) );
						return value;
					}
					
					case 1213613365:
					{
						this.maxY = ((int) (value) );
						return value;
					}
					
					case 1213613364:
					{
						this.maxX = ((int) (value) );
						return value;
					}
					
					case 1214008967:
					{
						this.minY = ((int) (value) );
						return value;
					}
					
					case 1214008966:
					{
						this.minX = ((int) (value) );
						return value;
					}
					
					case 1919096196:
					{
						this.level = ((int) (value) );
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
		}

		/// <summary>
		/// The boxed set adds stats, def and stateId; stateId goes through Runtime.toString.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 67859999:
					{
						this.stats = ((global::evtedor.battle.MapObjectStats) (value) );
						return value;
					}
					
					case 1618338422:
					{
						this.extMaxY = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 1618338421:
					{
						this.extMaxX = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 1618734024:
					{
						this.extMinY = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 1618734023:
					{
						this.extMinX = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 1213613365:
					{
						this.maxY = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 1213613364:
					{
						this.maxX = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 1214008967:
					{
						this.minY = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 1214008966:
					{
						this.minX = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 912399436:
					{
						this.stateId = global::haxe.lang.Runtime.toString(value);
						return value;
					}
					
					case 1919096196:
					{
						this.level = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 1280549057:
					{
						this.size = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 4995525:
					{
						this.def = ((global::evtedor.battle.MapObjectDef) (value) );
						return value;
					}
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				
			}
		}

		/// <summary>
		/// init and pointDistSq come back as Closures, and the other cases return field values. Any
		/// other hash, including Entity's own members, goes to Entity.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 599202324:
					{
						return new global::haxe.lang.Closure(this, "pointDistSq", 599202324);
					}
					
					case 1169898256:
					{
						return new global::haxe.lang.Closure(this, "init", 1169898256);
					}
					
					case 67859999:
					{
						return this.stats;
					}
					
					case 1618338422:
					{
						return this.extMaxY;
					}
					
					case 1618338421:
					{
						return this.extMaxX;
					}
					
					case 1618734024:
					{
						return this.extMinY;
					}
					
					case 1618734023:
					{
						return this.extMinX;
					}
					
					case 1213613365:
					{
						return this.maxY;
					}
					
					case 1213613364:
					{
						return this.maxX;
					}
					
					case 1214008967:
					{
						return this.minY;
					}
					
					case 1214008966:
					{
						return this.minX;
					}
					
					case 912399436:
					{
						return this.stateId;
					}
					
					case 1919096196:
					{
						return this.level;
					}
					
					case 1280549057:
					{
						return this.size;
					}
					
					case 4995525:
					{
						return this.def;
					}
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}

		/// <summary>
		/// Numeric reads for this class's int fields; posX, posY and id are answered by Entity.
		/// </summary>
		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1618338422:
					{
						return ((double) (this.extMaxY) );
					}
					
					case 1618338421:
					{
						return ((double) (this.extMaxX) );
					}
					
					case 1618734024:
					{
						return ((double) (this.extMinY) );
					}
					
					case 1618734023:
					{
						return ((double) (this.extMinX) );
					}
					
					case 1213613365:
					{
						return ((double) (this.maxY) );
					}
					
					case 1213613364:
					{
						return ((double) (this.maxX) );
					}
					
					case 1214008967:
					{
						return ((double) (this.minY) );
					}
					
					case 1214008966:
					{
						return ((double) (this.minX) );
					}
					
					case 1919096196:
					{
						return ((double) (this.level) );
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
		}

		/// <summary>
		/// pointDistSq goes to Runtime.slowCallField instead of having its arguments converted here
		/// as Entity does. init is called directly and null is returned.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs)
		{
			unchecked
			{
				switch (hash)
				{
					case 599202324:
					{
						return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
					}
					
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
				
				return default(object);
			}
		}

		/// <summary>
		/// Pushes this class's names first; Entity then appends its own after them.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("stats");
				baseArr.push("extMaxY");
				baseArr.push("extMaxX");
				baseArr.push("extMinY");
				baseArr.push("extMinX");
				baseArr.push("maxY");
				baseArr.push("maxX");
				baseArr.push("minY");
				baseArr.push("minX");
				baseArr.push("stateId");
				baseArr.push("level");
				baseArr.push("size");
				baseArr.push("def");
				base.__hx_getFields(baseArr);
			}
		}


		/// <summary>
		/// Inner box: the outer box moved in by 4 on every side.
		/// </summary>
		public int minX;

		public int minY;

		public int maxX;

		public int maxY;

		/// <summary>
		/// Outer box, used by pointDistSq and for the position sent in ObjectCreate.
		/// </summary>
		public int extMinX;

		public int extMinY;

		public int extMaxX;

		public int extMaxY;

		public global::evtedor.battle.MapObjectDef def;

		/// <summary>
		/// Half of def.size, not the full size.
		/// </summary>
		public int size;

		public int level;

		/// <summary>
		/// Created empty in the initializer and filled by init.
		/// </summary>
		public global::evtedor.battle.MapObjectStats stats;

		/// <summary>
		/// State name taken from ObjectState.state and reported in ObjectCreate.
		/// </summary>
		public string stateId;

	}
}
namespace evtedor.battle.entities.objects.afterHitProcessors
{
	/// <summary>
	/// Area damage after a hit: every unit passed to the query callback within the radius of the
	/// hit point, except the target itself, takes a share of the damage.
	/// </summary>
	public class ExplosionBulletHitProcessor : global::haxe.lang.HxObject, global::evtedor.battle.entities.objects.afterHitProcessors.AfterHitProcessor
	{
		public ExplosionBulletHitProcessor(global::haxe.lang.EmptyObject empty)
		{
			unchecked
			{
			}
		}

		/// <summary>
		/// damageRangeSq is a squared radius in position units; aoeDamagePercent is a whole
		/// percent.
		/// </summary>
		public ExplosionBulletHitProcessor(int damageRangeSq, int aoeDamagePercent)
		{
			unchecked
			{
				global::evtedor.battle.entities.objects.afterHitProcessors.ExplosionBulletHitProcessor.__hx_ctor_rambo_battle_entities_objects_afterHitProcessors_ExplosionBulletHitProcessor(this, damageRangeSq, aoeDamagePercent);
			}
		}

		protected static void __hx_ctor_rambo_battle_entities_objects_afterHitProcessors_ExplosionBulletHitProcessor(global::evtedor.battle.entities.objects.afterHitProcessors.ExplosionBulletHitProcessor __hx_this, int damageRangeSq, int aoeDamagePercent)
		{
			unchecked
			{
				__hx_this.damageRangeSq = damageRangeSq;
				// Size value sent with the FX: the square root truncated to an int, divided by 8,
				// times 100. So 1600 gives 40, then 5.0, then 500; 1000 gives 31, then 3.875, then
				// 387 after the cast.
				__hx_this.realDamageRange = ((int) (( ((double) (((int) (global::System.Math.Sqrt(((double) (damageRangeSq) ))) )) ) / ((double) (8) )) * (double)100 ) );
				// Stored as a fraction, so 50 becomes 0.5.
				__hx_this.aoeDamagePercent = ( ((double) (aoeDamagePercent) ) / ((double) (100) ) );
			}
		}

		/// <summary>
		/// Returns the total of takeDamage results across the splashed units; the damage of the
		/// direct hit on target is not counted here.
		/// </summary>
		public virtual int processHit(global::evtedor.battle.entities.objects.Turret turret, int damage, global::evtedor.battle.entities.IBattleMember target, global::haxe.root.Array<object> afterHitDamaged)
		{
			unchecked
			{
				global::evtedor.battle.entities.objects.afterHitProcessors.ExplosionBulletHitProcessor _gthis = this;
				// A one-element array, so the callback object can add to it and processHit can
				// read the sum after query returns.
				int[] totalAppliedDamage = new int[]{0};
				// Truncates toward zero: damage 30 at 0.5 gives 15, and damage 5 at 0.3 gives 1.
				int aoeDamage = ((int) (( ((double) (damage) ) * this.aoeDamagePercent )) );
				int hitPos_x = 0;
				int hitPos_y = 0;
				{
					global::evtedor.battle.entities.IBattleMember s = target;
					// The position is read by field name through the runtime, so the target must
					// expose posX and posY.
					hitPos_x = ((int) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(s, "posX", 1247577156, true))) );
					hitPos_y = ((int) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(s, "posY", 1247577157, true))) );
				}
				
				// The callback holds the hit point, the split damage, the target to skip and
				// afterHitDamaged, and adds to that list each unit it damages.
				global::evtedor.battle.State.instance.attackers.query(hitPos_x, hitPos_y, this.damageRangeSq, new global::evtedor.battle.entities.objects.afterHitProcessors.ExplosionBulletHitProcessor_processHit_21__Fun(turret, totalAppliedDamage, target, hitPos_y, hitPos_x, aoeDamage, afterHitDamaged, _gthis), default(object));
				if (( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) ))
				{
					// Dividing by 8 converts back to the event handler's coarser units.
					global::evtedor.battle.Vec2f fxPos = new global::evtedor.battle.Vec2f(((double) ((( ((double) (hitPos_x) ) / ((double) (8) )) )) ), ((double) ((( ((double) (hitPos_y) ) / ((double) (8) )) )) ));
					// nextFxId on the shared state is post-incremented, so this FX gets the
					// current value and the next caller gets the one after it.
					global::evtedor.battle.State.instance.eventHandler.StartFX("explosionBullet", global::evtedor.battle.State.instance.nextFxId++, null, fxPos, new global::haxe.root.Array<object>(((object[]) (new object[]{this.realDamageRange}) )));
				}
				
				// Sum built up by the callback during query.
				return totalAppliedDamage[0];
			}
		}

		/// <summary>
		/// Numeric set for the three fields. Setting damageRangeSq here does not recompute
		/// realDamageRange.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1115999199:
					{
						this.aoeDamagePercent = value;
						return value;
					}
					
					case 2043609104:
					{
						this.realDamageRange = ((int) (value) );
						return value;
					}
					
					case 144747276:
					{
						this.damageRangeSq = ((int) (value) );
						return value;
					}
					
					default:
					{
						return base.__hx_setField_f(field, hash, value, handleProperties);
					}
					
				}
				
			}
		}

		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1115999199:
					{
						this.aoeDamagePercent = global::haxe.lang.Runtime.toDouble(value);
						return value;
					}
					
					case 2043609104:
					{
						this.realDamageRange = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 144747276:
					{
						this.damageRangeSq = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				
			}
		}

		/// <summary>
		/// processHit is the only method; the three fields come back boxed.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1461472036:
					{
						return new global::haxe.lang.Closure(this, "processHit", 1461472036);
					}
					
					case 1115999199:
					{
						return this.aoeDamagePercent;
					}
					
					case 2043609104:
					{
						return this.realDamageRange;
					}
					
					case 144747276:
					{
						return this.damageRangeSq;
					}
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}

		/// <summary>
		/// aoeDamagePercent is already a double and is returned unchanged.
		/// </summary>
		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1115999199:
					{
						return this.aoeDamagePercent;
					}
					
					case 2043609104:
					{
						return ((double) (this.realDamageRange) );
					}
					
					case 144747276:
					{
						return ((double) (this.damageRangeSq) );
					}
					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
					
				}
				
			}
		}

		/// <summary>
		/// Unpacks the four processHit arguments from dynargs in declaration order; other hashes go
		/// to the base.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs)
		{
			unchecked
			{
				int __temp_hash260 = hash;
				if (__temp_hash260 == 1461472036)
				{
					return this.processHit(((global::evtedor.battle.entities.objects.Turret) (dynargs[0]) ), global::haxe.lang.Runtime.toInt(dynargs[1]), ((global::evtedor.battle.entities.IBattleMember) (dynargs[2]) ), ((global::haxe.root.Array<object>) (dynargs[3]) ));
				}
				else
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
			}
		}

		/// <summary>
		/// Field names for reflection, placed ahead of the base names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("aoeDamagePercent");
				baseArr.push("realDamageRange");
				baseArr.push("damageRangeSq");
				base.__hx_getFields(baseArr);
			}
		}


		/// <summary>
		/// Squared radius that the callback compares with dx² + dy² in posX/posY units.
		/// </summary>
		public int damageRangeSq;

		/// <summary>
		/// Sent only as the FX parameter; no hit test uses it.
		/// </summary>
		public int realDamageRange;

		/// <summary>
		/// Fraction of the hit damage dealt to each splashed unit.
		/// </summary>
		public double aoeDamagePercent;

	}
}
namespace evtedor.battle.entities.objects.afterHitProcessors
{
	/// <summary>
	/// Per-unit callback for the explosion query, holding copies of processHit's locals.
	/// totalAppliedDamage and afterHitDamaged are shared with processHit, so additions made here
	/// are seen there.
	/// </summary>
	public class ExplosionBulletHitProcessor_processHit_21__Fun : global::haxe.lang.Function
	{
		public ExplosionBulletHitProcessor_processHit_21__Fun(global::evtedor.battle.entities.objects.Turret turret, int[] totalAppliedDamage, global::evtedor.battle.entities.IBattleMember target, int hitPos_y, int hitPos_x, int aoeDamage, global::haxe.root.Array<object> afterHitDamaged, global::evtedor.battle.entities.objects.afterHitProcessors.ExplosionBulletHitProcessor _gthis) : base(1, 1)
		{
			unchecked
			{
				this.turret = turret;
				this.totalAppliedDamage = totalAppliedDamage;
				this.target = target;
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this.aoeDamage = aoeDamage;
				this.afterHitDamaged = afterHitDamaged;
				this._gthis = _gthis;
			}
		}

		/// <summary>
		/// Takes the unit from the object argument, or, when that is undefined, from the numeric
		/// slot cast to Unit. Every path returns damageRangeSq as a double.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			unchecked
			{
				global::evtedor.battle.entities.Unit other = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) )) ) : ((global::evtedor.battle.entities.Unit) (__fn_dyn1) ) );
				// The directly hit target is skipped by reference, so the splash does not damage
				// it a second time.
				if (( ((object) (other) ) == ((object) (this.target) ) ))
				{
					return ((double) (this._gthis.damageRangeSq) );
				}
				
				int dx = ( this.hitPos_x - other.posX );
				int dy = ( this.hitPos_y - other.posY );
				// Inclusive squared-distance test. A hit at (100,100) and a unit at (130,140) give
				// 900 + 1600 = 2500, which passes when damageRangeSq is 2500 or more.
				if (( ( ( dx * dx ) + ( dy * dy ) ) <= this._gthis.damageRangeSq ))
				{
					// The value returned by takeDamage is added, not aoeDamage itself. The unit is
					// then recorded in afterHitDamaged for processors that read that list.
					this.totalAppliedDamage[0] += other.takeDamage(this.aoeDamage, 0, this.turret);
					this.afterHitDamaged.push(((object) (other) ));
				}
				
				return ((double) (this._gthis.damageRangeSq) );
			}
		}


		public global::evtedor.battle.entities.objects.Turret turret;

		public int[] totalAppliedDamage;

		public global::evtedor.battle.entities.IBattleMember target;

		public int hitPos_y;

		public int hitPos_x;

		public int aoeDamage;

		public global::haxe.root.Array<object> afterHitDamaged;

		public global::evtedor.battle.entities.objects.afterHitProcessors.ExplosionBulletHitProcessor _gthis;

	}
}
namespace evtedor.battle.entities.objects.afterHitProcessors
{
	/// <summary>
	/// Pairs a stat name with an integer strength; FreezeBulletHitProcessor builds one of these per
	/// entry of its stats map.
	/// </summary>
	public class StatWithPower : global::haxe.lang.HxObject
	{
		public StatWithPower(global::haxe.lang.EmptyObject empty)
		{
			unchecked
			{
			}
		}

		public StatWithPower(string stat, int power)
		{
			unchecked
			{
				global::evtedor.battle.entities.objects.afterHitProcessors.StatWithPower.__hx_ctor_rambo_battle_entities_objects_afterHitProcessors_StatWithPower(this, stat, power);
			}
		}

		protected static void __hx_ctor_rambo_battle_entities_objects_afterHitProcessors_StatWithPower(global::evtedor.battle.entities.objects.afterHitProcessors.StatWithPower __hx_this, string stat, int power)
		{
			unchecked
			{
				__hx_this.stat = stat;
				__hx_this.power = power;
			}
		}

		/// <summary>
		/// power is the only numeric field; stat is a string and can be set only through the boxed
		/// path.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties)
		{
			unchecked
			{
				int __temp_hash768 = hash;
				if (__temp_hash768 == 1184517125)
				{
					this.power = ((int) (value) );
					return value;
				}
				else
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
			}
		}

		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1184517125:
					{
						this.power = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 1281090516:
					{
						this.stat = global::haxe.lang.Runtime.toString(value);
						return value;
					}
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				
			}
		}

		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1184517125:
					{
						return this.power;
					}
					
					case 1281090516:
					{
						return this.stat;
					}
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}

		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties)
		{
			unchecked
			{
				int __temp_hash769 = hash;
				if (__temp_hash769 == 1184517125)
				{
					return ((double) (this.power) );
				}
				else
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}

		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("power");
				baseArr.push("stat");
				base.__hx_getFields(baseArr);
			}
		}


		/// <summary>
		/// Name matched in FreezeBulletHitProcessor.processHit, where only attackSpeed and
		/// moveSpeed have an effect.
		/// </summary>
		public string stat;

		/// <summary>
		/// Strength passed to the matching effect.
		/// </summary>
		public int power;

	}
}
namespace evtedor.battle.entities.objects.afterHitProcessors
{
	/// <summary>
	/// Applies stackable slow effects to every unit in afterHitDamaged; all of them carry one
	/// source id per processor instance.
	/// </summary>
	public class FreezeBulletHitProcessor : global::haxe.lang.HxObject, global::evtedor.battle.entities.objects.afterHitProcessors.AfterHitProcessor
	{
		public FreezeBulletHitProcessor(global::haxe.lang.EmptyObject empty)
		{
			unchecked
			{
			}
		}

		public FreezeBulletHitProcessor(int duration, global::haxe.ds.StringMap stats)
		{
			unchecked
			{
				global::evtedor.battle.entities.objects.afterHitProcessors.FreezeBulletHitProcessor.__hx_ctor_rambo_battle_entities_objects_afterHitProcessors_FreezeBulletHitProcessor(this, duration, stats);
			}
		}

		/// <summary>
		/// Takes a fresh id from the EffectSourceId counter, so each processor instance has its own
		/// source id and every effect it applies shares it. Each key of stats is copied into
		/// statsWithPower with its value converted by Runtime.toInt, so later changes to the map
		/// are not seen.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_entities_objects_afterHitProcessors_FreezeBulletHitProcessor(global::evtedor.battle.entities.objects.afterHitProcessors.FreezeBulletHitProcessor __hx_this, int duration, global::haxe.ds.StringMap stats)
		{
			unchecked
			{
				global::haxe.root.Array<object> __temp_statsWithPower25 = default(global::haxe.root.Array<object>);
				int __temp_iNextEffectId27 = global::evtedor.battle.effects._EffectSourceId.EffectSourceId_Impl_.nextId++;
				__hx_this.effectSourceId = __temp_iNextEffectId27;
				__temp_statsWithPower25 = new global::haxe.root.Array<object>(((object[]) (new object[]{}) ));
				__hx_this.statsWithPower = __temp_statsWithPower25;
				__hx_this.duration = duration;
				{
					// Keys are walked through the runtime's dynamic hasNext/next calls; the list
					// keeps the map's key order.
					object __temp_iterator26 = stats.keys();
					while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(__temp_iterator26, "hasNext", 407283053, null)))
					{
						string stat = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(__temp_iterator26, "next", 1224901875, null));
						__hx_this.statsWithPower.push(((object) (new global::evtedor.battle.entities.objects.afterHitProcessors.StatWithPower(stat, global::haxe.lang.Runtime.toInt(stats.get(stat)))) ));
					}
					
				}
				
			}
		}

		/// <summary>
		/// Works only on afterHitDamaged. target is affected only if it is in that list, and an
		/// empty list does nothing. Returns 0 because it deals no damage.
		/// </summary>
		public virtual int processHit(global::evtedor.battle.entities.objects.Turret turret, int damage, global::evtedor.battle.entities.IBattleMember target, global::haxe.root.Array<object> afterHitDamaged)
		{
			unchecked
			{
				int _g3 = 0;
				int _g21 = afterHitDamaged.length;
				while (( _g3 < _g21 ))
				{
					int i1 = _g3++;
					global::evtedor.battle.entities.IBattleMember tar = ((global::evtedor.battle.entities.IBattleMember) (afterHitDamaged[i1]) );
					int _g4 = 0;
					global::haxe.root.Array<object> _g5 = this.statsWithPower;
					int _g11 = _g5.length;
					while (( _g4 < _g11 ))
					{
						int j = _g4++;
						global::evtedor.battle.entities.objects.afterHitProcessors.StatWithPower statPower = ((global::evtedor.battle.entities.objects.afterHitProcessors.StatWithPower) (_g5[j]) );
						{
							string stat = statPower.stat;
							// A null stat name is skipped, and names other than the two cases
							// below are ignored.
							if (( stat != default(string) ))
							{
								switch (stat)
								{
									case "attackSpeed":
									{
										// attackSpeed becomes a stackable AttackSlow with the
										// stored power, this processor's source id and its
										// duration.
										tar.applyEffect(global::evtedor.battle.effects.Effect.Stackable(global::evtedor.battle.effects.StackableEffect.AttackSlow(statPower.power, true), this.effectSourceId, this.duration));
										break;
									}
									
									
									case "moveSpeed":
									{
										tar.applyEffect(global::evtedor.battle.effects.Effect.Stackable(global::evtedor.battle.effects.StackableEffect.MoveSpeedPenalty(statPower.power), this.effectSourceId, this.duration));
										break;
									}
									
								}
								
							}
							
						}
					}
					
					// Starts one freezeBullet FX per unit at its position divided by 8, even when
					// no stat matched.
					if (( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) ))
					{
						global::evtedor.battle.Vec2f fxPos = new global::evtedor.battle.Vec2f(((double) ((( ((double) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(tar, "posX", 1247577156, true))) ) / ((double) (8) )) )) ), ((double) ((( ((double) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(tar, "posY", 1247577157, true))) ) / ((double) (8) )) )) ));
						global::evtedor.battle.State.instance.eventHandler.StartFX("freezeBullet", global::evtedor.battle.State.instance.nextFxId++, null, fxPos, default(global::haxe.root.Array<object>));
					}
					
				}
				
				return 0;
			}
		}

		/// <summary>
		/// Numeric set for effectSourceId and duration; statsWithPower goes through the boxed path.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1436527943:
					{
						this.effectSourceId = ((int) (value) );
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
		}

		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1436527943:
					{
						this.effectSourceId = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					case 724884992:
					{
						this.statsWithPower = ((global::haxe.root.Array<object>) (value) );
						return value;
					}
					
					case 344854356:
					{
						this.duration = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				
			}
		}

		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1461472036:
					{
						return new global::haxe.lang.Closure(this, "processHit", 1461472036);
					}
					
					case 1436527943:
					{
						return this.effectSourceId;
					}
					
					case 724884992:
					{
						return this.statsWithPower;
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
		}

		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1436527943:
					{
						return ((double) (this.effectSourceId) );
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
		}

		public override object __hx_invokeField(string @field, int hash, object[] dynargs)
		{
			unchecked
			{
				int __temp_hash361 = hash;
				if (__temp_hash361 == 1461472036)
				{
					return this.processHit(((global::evtedor.battle.entities.objects.Turret) (dynargs[0]) ), global::haxe.lang.Runtime.toInt(dynargs[1]), ((global::evtedor.battle.entities.IBattleMember) (dynargs[2]) ), ((global::haxe.root.Array<object>) (dynargs[3]) ));
				}
				else
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
			}
		}

		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("effectSourceId");
				baseArr.push("statsWithPower");
				baseArr.push("duration");
				base.__hx_getFields(baseArr);
			}
		}


		/// <summary>
		/// Length of each applied effect, passed unchanged to Effect.Stackable.
		/// </summary>
		public int duration;

		/// <summary>
		/// StatWithPower entries, built once in the constructor.
		/// </summary>
		public global::haxe.root.Array<object> statsWithPower;

		/// <summary>
		/// Shared by all effects this processor applies.
		/// </summary>
		public int effectSourceId;

	}
}
namespace evtedor.battle.entities.objects.afterHitProcessors
{
	/// <summary>
	/// Rolls a chance to stun Stunnable targets, using and advancing the battle's shared random
	/// seed.
	/// </summary>
	public class StunBulletHitProcessr : global::haxe.lang.HxObject, global::evtedor.battle.entities.objects.afterHitProcessors.AfterHitProcessor
	{
		public StunBulletHitProcessr(global::haxe.lang.EmptyObject empty)
		{
			unchecked
			{
			}
		}

		public StunBulletHitProcessr(int chance, int duration)
		{
			unchecked
			{
				global::evtedor.battle.entities.objects.afterHitProcessors.StunBulletHitProcessr.__hx_ctor_rambo_battle_entities_objects_afterHitProcessors_StunBulletHitProcessr(this, chance, duration);
			}
		}

		/// <summary>
		/// stunRoller holds exactly one ChanceEffect wrapping a Temporary effect with the given
		/// duration; processHit rolls once per entry.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_entities_objects_afterHitProcessors_StunBulletHitProcessr(global::evtedor.battle.entities.objects.afterHitProcessors.StunBulletHitProcessr __hx_this, int chance, int duration)
		{
			unchecked
			{
				global::haxe.root.Array<object> __temp_stunRoller29 = default(global::haxe.root.Array<object>);
				__temp_stunRoller29 = new global::haxe.root.Array<object>(((object[]) (new object[]{}) ));
				__hx_this.stunRoller = __temp_stunRoller29;
				__hx_this.stunRoller.push(((object) (new global::evtedor.battle.effects.ChanceEffect(chance, global::evtedor.battle.effects.Effect.Temporary(0, duration))) ));
			}
		}

		public virtual int processHit(global::evtedor.battle.entities.objects.Turret turret, int damage, global::evtedor.battle.entities.IBattleMember target, global::haxe.root.Array<object> afterHitDamaged)
		{
			unchecked
			{
				// A target that is not Stunnable returns at once and does not advance the seed, so
				// which targets get hit changes the later random sequence.
				if (( target is global::evtedor.battle.components.Stunnable ))
				{
					global::evtedor.battle.components.Stunnable stun = ((global::evtedor.battle.components.Stunnable) (target) );
					global::haxe.root.Array<object> _g = this.stunRoller;
					int _g1 = 0;
					while (( _g1 < _g.length ))
					{
						global::evtedor.battle.effects.ChanceEffect roll = ((global::evtedor.battle.effects.ChanceEffect) (_g[_g1]) );
						_g1++;
						// Advances the shared seed in unchecked int arithmetic. Near the top of
						// the range the product wraps, the mask keeps the low bits non-negative,
						// and after the modulo the seed lies in 0..233279.
						global::evtedor.battle.State.instance.random = ( ( ( ( ( global::evtedor.battle.State.instance.random * 9301 ) + 49297 ) & 134217727 ) % 233280 ) | 0 );
						// Integer division scales the seed to 0..99. A seed of 116640 gives 50,
						// which passes when getChance returns 51 or more.
						if (( ( ( ( ( ( global::evtedor.battle.State.instance.random * 100 ) / 233280 ) ) | 0 ) ) < roll.getChance() ))
						{
							// Applies only if the target is not stunned, or its stun began at the
							// current State time, so a stun started at an earlier time is not
							// refreshed.
							if (( ( ! (stun.get_inStun()) ) || ( stun.get_stunStartTime() == global::evtedor.battle.State.instance.time ) ))
							{
								target.applyEffect(roll.effect);
							}
							
						}
						
					}
					
				}
				
				// Stun deals no damage.
				return 0;
			}
		}

		/// <summary>
		/// stunRoller is the only field and is not numeric, so numeric lookups go straight to
		/// HxObject.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				int __temp_hash851 = hash;
				if (__temp_hash851 == 1938943492)
				{
					this.stunRoller = ((global::haxe.root.Array<object>) (value) );
					return value;
				}
				else
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
			}
		}

		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1461472036:
					{
						return new global::haxe.lang.Closure(this, "processHit", 1461472036);
					}
					
					case 1938943492:
					{
						return this.stunRoller;
					}
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}

		public override object __hx_invokeField(string @field, int hash, object[] dynargs)
		{
			unchecked
			{
				int __temp_hash852 = hash;
				if (__temp_hash852 == 1461472036)
				{
					return this.processHit(((global::evtedor.battle.entities.objects.Turret) (dynargs[0]) ), global::haxe.lang.Runtime.toInt(dynargs[1]), ((global::evtedor.battle.entities.IBattleMember) (dynargs[2]) ), ((global::haxe.root.Array<object>) (dynargs[3]) ));
				}
				else
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
			}
		}

		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("stunRoller");
				base.__hx_getFields(baseArr);
			}
		}


		/// <summary>
		/// List of ChanceEffect rolls, holding one entry after construction.
		/// </summary>
		public global::haxe.root.Array<object> stunRoller;

	}
}
