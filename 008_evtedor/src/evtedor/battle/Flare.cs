/*
 * Marks a map point, and optionally a defender unit or building found there, for a squad's
 * attacking units to move toward, and keeps a visual effect running while anything refers to it.
 * createFlare picks the target, replaces the squad's previous flare and enlists the squad's
 * eligible units. flare also schedules abort after the action's duration; deploy does not schedule
 * one. The target link, the squad link and each enlisted unit each hold one count in refs through
 * addRef and remRef: the first count asks the event handler to start the effect, and a count of
 * zero asks it to stop. The __hx_ methods expose the same fields and methods to dynamic access by
 * name hash.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.battle {
public class Flare : global::haxe.lang.HxObject {
		
		
		/// <summary>
		/// Leaves every field at its default and skips the shared initializer, so refs and fxId are
		/// both 0. Because fxId is not negative, addRef would never start an effect on an instance
		/// built this way.
		/// </summary>
		public Flare(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public Flare() {
			global::evtedor.battle.Flare.__hx_ctor_rambo_battle_Flare(this);
		}
		
		
		/// <summary>
		/// An fxId of -1 means no effect id has been taken yet, which addRef checks before starting
		/// the effect. A null target lets createFlare choose between a targeted flare and a
		/// positional one.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_Flare(global::evtedor.battle.Flare __hx_this) {
			__hx_this.refs = 0;
			__hx_this.units = new global::haxe.root.Array();
			__hx_this.target = default(global::evtedor.battle.entities.Entity);
			__hx_this.fxId = -1;
		}
		
		
		/// <summary>
		/// Uses the action registered under "deployMark" in the battle state's action map. Unlike
		/// flare, it schedules no abort timeout.
		/// </summary>
		public static void deploy(int posX, int posY, int squadId, int spread) {
			global::evtedor.battle.actions.Action action = ((global::evtedor.battle.actions.Action) (((global::haxe.ds.StringMap) ((object) (global::evtedor.battle.State.instance.actions)) ).@get("deployMark")) );
			// A missing action throws before any flare is built, so the squad's current flare is
			// left untouched.
			if (( action == default(object) )) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("invalid action ", "deployMark"));
			}
			global::evtedor.battle.Flare.createFlare(posX, posY, squadId, spread, "deployMark", action);
		}
		
		
		public static void flare(int posX, int posY, int squadId, int spread, global::evtedor.battle.actions.Action flareAction) {
			global::evtedor.battle.Flare flare = global::evtedor.battle.Flare.createFlare(posX, posY, squadId, spread, "flare", flareAction);
			// Schedules abort at the current battle time plus the action's duration; for example,
			// time 5000 and duration 3000 fire at 8000. The closure names abort by its hash, and
			// __hx_invokeField dispatches that hash back to abort.
			global::evtedor.battle.State.instance.scheduler.addTimeout(((int) (((int) ((((int) (global::evtedor.battle.State.instance.time)) + flareAction.stats.duration))) )), new global::haxe.lang.Closure(flare, "abort", 452578224));
		}
		
		
		public static global::evtedor.battle.Flare createFlare(int posX, int posY, int squadId, int spread, string fxName, global::evtedor.battle.actions.Action fxAction) {
			// One-element arrays let the query callbacks write the chosen target and the shrinking
			// best distance back into this method.
			global::evtedor.battle.entities.Entity[] targetObj = new global::evtedor.battle.entities.Entity[]{default(global::evtedor.battle.entities.Entity)};
			// A squared bound of 256 means a defender must be closer than 16 (16*16 = 256). Each
			// closer hit lowers the bound, so the nearest defender wins.
			int[] queryRangeSq = new int[]{256};
			global::evtedor.battle.State.instance.defenders.query(posX, posY, queryRangeSq[0], new global::evtedor.battle.Flare_createFlare_41__Fun(targetObj, queryRangeSq, posY, posX), default(global::haxe.lang.Function));
			// Only when no defender unit is that close does the search fall back to a live
			// building whose extent box contains the point.
			if (targetObj[0] == default(object)) {
				global::evtedor.battle.State.instance.objects.query(posX, posY, 0, new global::evtedor.battle.Flare_createFlare_50__Fun(targetObj, posY, posX), default(global::haxe.lang.Function));
			}
			// The squad is dereferenced below without a check, so squadId must name an existing
			// squad.
			global::evtedor.battle.Squad squad = ((global::evtedor.battle.Squad) (global::evtedor.battle.State.instance.squads.__get(squadId)) );
			global::evtedor.battle.Flare instance = new global::evtedor.battle.Flare();
			instance.fxName = fxName;
			instance.fxAction = fxAction;
			instance.squad = squad;
			instance.posX = posX;
			instance.posY = posY;
			// A positional flare keeps the given spread. A targeted flare leaves spread at 0,
			// because addUnit then orders units at the target object instead of the position.
			if (targetObj[0] == default(object)) {
				instance.spread = spread;
			} else {
				// target, fxName, fxAction and the position are all set before the first addRef,
				// because that call starts the effect and reads them, including the target's id.
				instance.target = targetObj[0];
				instance.addRef();
				targetObj[0].addFlare(instance);
			}
			// Replacing a flare releases only the old flare's squad reference. Its units move over
			// one at a time as addUnit detaches each from its previous flare.
			if (squad.flare != default(object)) {
				squad.flare.remRef();
				squad.flare = default(global::evtedor.battle.Flare);
			}
			squad.flare = instance;
			instance.addRef();
			global::evtedor.battle.UnitCollection _this = global::evtedor.battle.State.instance.attackers;
			int _g = 0;
			int _g1 = _this.count;
			global::evtedor.battle.entities.Unit[] _g2 = _this.units;
			while ((_g < _g1)) {
				global::evtedor.battle.entities.Unit unit = _g2[_g];
				_g = ((int) (((int) ((_g + 1))) ) );
				if (( unit.squad != squad )) {
					continue;
				}
				// Skips units with negative health, retreating units, and units in the INACTIVE or
				// SPAWN_UNITS states. A unit at exactly 0 health is still enlisted.
				if (( (( (( (( unit.health < 0 )) || (( unit.retreating )) )) || (( unit.state == global::evtedor.battle.entities.UnitState.INACTIVE )) )) || (( unit.state == global::evtedor.battle.entities.UnitState.SPAWN_UNITS )) )) {
					continue;
				}
				instance.addUnit(unit);
			}
			return instance;
		}
		
		
		/// <summary>
		/// True when fxName equals "deployMark", the name deploy passes; C# string equality
		/// compares content.
		/// </summary>
		public virtual bool get_isDeploymentMark() {
			return ( this.fxName == "deployMark" );
		}
		
		
		/// <summary>
		/// Releases the references taken by createFlare and addUnit: the target link, the squad
		/// link if the squad still points here, and one for each enlisted unit that is still alive
		/// and not retreating.
		/// </summary>
		public virtual void abort() {
			if (( this.target != default(object) )) {
				this.target.removeFlare(this);
				this.remRef();
			}
			// If the squad has already moved on to a newer flare, that replacement released this
			// squad reference, so it is not released a second time.
			if (( this.squad.flare == this )) {
				this.squad.flare = default(global::evtedor.battle.Flare);
				this.remRef();
			}
			int _g = 0;
			global::haxe.root.Array _g1 = this.units;
			while ((_g < _g1.length)) {
				global::evtedor.battle.entities.Unit unit = ((global::evtedor.battle.entities.Unit) (_g1.__get(_g)) );
				_g = ((int) (((int) ((_g + 1))) ) );
				// Units with negative health and retreating units keep their targetFlare and their
				// reference, so refs can stay above zero after abort.
				if (( (( unit.health < 0 )) || (( unit.retreating )) )) {
					continue;
				}
				unit.targetFlare = default(global::evtedor.battle.Flare);
				// Orders the unit to its own current position with spread 1, so it stops heading
				// for the flare.
				unit.orderTargetPos(unit.posX, unit.posY, 1);
				this.remRef();
			}
		}
		
		
		/// <summary>
		/// A unit that is already targeting this flare's battle-member target is left alone and
		/// takes no reference. Any other unit is detached from its previous flare, linked here with
		/// one reference, and ordered toward the target or toward posX, posY with spread.
		/// </summary>
		public virtual void addUnit(global::evtedor.battle.entities.Unit u) {
			global::evtedor.battle.entities.IBattleMember tgtBattleMember = default(global::evtedor.battle.entities.IBattleMember);
			if (( ( (( this.target != default(object) )) && ( ( (((object) (this.target)) is global::evtedor.battle.entities.IBattleMember) ) ) ) )) {
				tgtBattleMember = ((global::evtedor.battle.entities.IBattleMember) ((object) (this.target)) );
				if (u.isTargetingObj(tgtBattleMember)) {
					return;
				}
			}
			// Detaching first means a unit moving between flares removes one count from the old
			// flare and adds one here.
			if (( u.targetFlare != default(object) )) {
				u.targetFlare.removeUnit(u);
			}
			u.targetFlare = this;
			this.addRef();
			this.units.push(u);
			if (( tgtBattleMember != default(object) )) {
				u.orderTargetObj(tgtBattleMember);
			} else {
				u.orderTargetPos(this.posX, this.posY, this.spread);
			}
		}
		
		
		/// <summary>
		/// Releases one reference whether or not u was in units, so only enlisted units should be
		/// passed.
		/// </summary>
		public virtual void removeUnit(global::evtedor.battle.entities.Unit u) {
			this.units.@remove(u);
			u.targetFlare = default(global::evtedor.battle.Flare);
			this.remRef();
		}
		
		
		/// <summary>
		/// Increments refs. On the first reference, while no id is assigned, it takes the next id
		/// from the battle state's counter and asks the event handler to start the effect named by
		/// fxName, at the position divided by 8, with the target as [id, isBuilding]. Returns the
		/// new count.
		/// </summary>
		public virtual int addRef() {
			this.refs++;
			if (( ( this.refs == 1 ) && ( this.fxId < 0 ) )) {
				global::evtedor.battle.Flare _gthis = this;
				global::evtedor.battle.State _this1 = global::evtedor.battle.State.instance;
				int @value = _this1.nextFxId++;
				_gthis.fxId = @value;
				// Without an event handler the id is still consumed. Because fxId is then
				// non-negative, no later addRef starts the effect.
				if (( global::evtedor.battle.State.instance.eventHandler != default(object) )) {
					global::evtedor.battle.IEventHandler _gthis1 = global::evtedor.battle.State.instance.eventHandler;
					string n = this.fxName;
					int i = this.fxId;
					global::evtedor.battle.IFxDataProvider dp = this.fxAction.fxDataProvider;
					global::evtedor.battle.Vec2f v = new global::evtedor.battle.Vec2f(((double) (this.posX / 8.0)), ((double) (this.posY / 8.0)));
					global::haxe.root.Array t = default(global::haxe.root.Array);
					if (( this.target != default(object) )) {
						global::evtedor.battle.entities.Entity t2 = this.target;
						global::evtedor.battle.entities.Unit t3 = ((object) (t2)) as global::evtedor.battle.entities.Unit;
						// A target that is not a Unit is cast to Building, so a target must be one
						// of the two. The flag is false for a unit and true for a building.
						t = ( ( (t3 != default(object)) ) ? (new global::haxe.root.Array(new object[]{t3.id, false})) : (new global::haxe.root.Array(new object[]{((global::evtedor.battle.entities.Building) ((object) (t2)) ).id, true})) );
					} else {
						t = default(global::haxe.root.Array);
					}
					_gthis1.StartFX(n, i, dp, v, t);
				}
			}
			return this.refs;
		}
		
		
		/// <summary>
		/// Decrements refs and asks the event handler to stop the effect once the count is zero or
		/// below, provided an id was assigned. Returns the new count.
		/// </summary>
		public virtual int remRef() {
			this.refs--;
			if (( ( ( (( this.refs <= 0 )) && (( global::evtedor.battle.State.instance.eventHandler != default(object) )) ) ) && (( this.fxId >= 0 )) )) {
				global::evtedor.battle.State.instance.eventHandler.StopFX(this.fxId);
			}
			return this.refs;
		}
		
		
		/// <summary>
		/// Sets numeric fields by name hash, truncating the double to int. Unknown hashes go to the
		/// base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				int _hx_tmp = ((int) (hash) );
				
				switch (_hx_tmp) {
					case 1133691507: {
						int spread = ((int) (@value) );
						this.spread = spread;
						return @value;
					}
					
					
					case 1247577157: {
						int posY = ((int) (@value) );
						this.posY = posY;
						return @value;
					}
					
					
					case 1247577156: {
						int posX = ((int) (@value) );
						this.posX = posX;
						return @value;
					}
					
					
					case 1137119693: {
						int fxId = ((int) (@value) );
						this.fxId = fxId;
						return @value;
					}
					
					
					case 1269256128: {
						int refs = ((int) (@value) );
						this.refs = refs;
						return @value;
					}
					
					
					default: {
						return base.__hx_setField_f(field, hash, @value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Sets any field by name hash, converting ints and strings through the Haxe runtime and
		/// casting object-typed fields. Unknown hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			switch (hash) {
				case 1269256128: {
					this.refs = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				case 652700015: {
					this.units = ((global::haxe.root.Array) (@value) );
					return @value;
				}
				
				
				case 116192081: {
					this.target = ((global::evtedor.battle.entities.Entity) (@value) );
					return @value;
				}
				
				
				case 1133691507: {
					this.spread = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				case 35581626: {
					this.squad = ((global::evtedor.battle.Squad) (@value) );
					return @value;
				}
				
				
				case 1247577157: {
					this.posY = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				case 1247577156: {
					this.posX = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				case 319017640: {
					this.fxAction = ((global::evtedor.battle.actions.Action) (@value) );
					return @value;
				}
				
				
				case 341117117: {
					this.fxName = global::haxe.lang.Runtime.toString(@value);
					return @value;
				}
				
				
				case 1137119693: {
					this.fxId = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				default: {
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}
		
		
		/// <summary>
		/// Reads fields by name hash. Method names return a Closure bound to this instance, and
		/// isDeploymentMark is computed through its getter.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 74615833: {
					return new global::haxe.lang.Closure(this, "remRef", 74615833);
				}
				
				
				case 520612274: {
					return new global::haxe.lang.Closure(this, "addRef", 520612274);
				}
				
				
				case 1269256128: {
					return this.refs;
				}
				
				
				case 1254687976: {
					return new global::haxe.lang.Closure(this, "removeUnit", 1254687976);
				}
				
				
				case 166137157: {
					return new global::haxe.lang.Closure(this, "addUnit", 166137157);
				}
				
				
				case 452578224: {
					return new global::haxe.lang.Closure(this, "abort", 452578224);
				}
				
				
				case 1787320453: {
					return new global::haxe.lang.Closure(this, "get_isDeploymentMark", 1787320453);
				}
				
				
				case 652700015: {
					return this.units;
				}
				
				
				case 1277031292: {
					return this.get_isDeploymentMark();
				}
				
				
				case 116192081: {
					return this.target;
				}
				
				
				case 1133691507: {
					return this.spread;
				}
				
				
				case 35581626: {
					return this.squad;
				}
				
				
				case 1247577157: {
					return this.posY;
				}
				
				
				case 1247577156: {
					return this.posX;
				}
				
				
				case 319017640: {
					return this.fxAction;
				}
				
				
				case 341117117: {
					return this.fxName;
				}
				
				
				case 1137119693: {
					return this.fxId;
				}
				
				
				default: {
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 1269256128: {
					return ((double) (this.refs) );
				}
				
				
				case 1133691507: {
					return ((double) (this.spread) );
				}
				
				
				case 1247577157: {
					return ((double) (this.posY) );
				}
				
				
				case 1247577156: {
					return ((double) (this.posX) );
				}
				
				
				case 1137119693: {
					return ((double) (this.fxId) );
				}
				
				
				default: {
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}
		
		
		/// <summary>
		/// Invokes methods by name hash. abort, addUnit and removeUnit return null after running,
		/// addRef and remRef return the new count, and get_isDeploymentMark returns its bool. Other
		/// hashes go to the base class.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			int _hx_tmp = hash;
			
			if (( ( ( ( (( _hx_tmp == 74615833 )) || (( _hx_tmp == 520612274 )) ) ) || (( _hx_tmp == 1254687976 )) ) || (( ( ( ( _hx_tmp == 166137157 ) ) || (( _hx_tmp == 452578224 )) ) )) )) {
				switch (_hx_tmp) {
					case 452578224: {
						this.abort();
						break;
					}
					
					
					case 520612274: {
						return this.addRef();
					}
					
					
					case 74615833: {
						return this.remRef();
					}
					
					
					case 166137157: {
						this.addUnit(((global::evtedor.battle.entities.Unit) (dynargs[0]) ));
						break;
					}
					
					
					case 1254687976: {
						this.removeUnit(((global::evtedor.battle.entities.Unit) (dynargs[0]) ));
						break;
					}
					
					
					default: {
						return base.__hx_invokeField(field, hash, dynargs);
					}
				}
				return null;
			}
			else {
				if (( _hx_tmp == 1787320453 )) {
					return this.get_isDeploymentMark();
				}
				else {
					return base.__hx_invokeField(field, hash, dynargs);
				}
			}
		}
		
		
		/// <summary>
		/// Appends this class's field names, then lets the base class add its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("refs");
			baseArr.push("units");
			baseArr.push("isDeploymentMark");
			baseArr.push("target");
			baseArr.push("spread");
			baseArr.push("squad");
			baseArr.push("posY");
			baseArr.push("posX");
			baseArr.push("fxAction");
			baseArr.push("fxName");
			baseArr.push("fxId");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
		
		/// <summary>
		/// Effect id taken from the battle state's counter, or -1 until the first addRef.
		/// </summary>
		public int fxId;
		
		public string fxName;
		
		public global::evtedor.battle.actions.Action fxAction;
		
		public int posX;
		
		public int posY;
		
		public global::evtedor.battle.Squad squad;
		
		public int spread;
		
		/// <summary>
		/// Defender unit or building the flare is attached to, or null for a positional flare.
		/// </summary>
		public global::evtedor.battle.entities.Entity target;
		
		/// <summary>
		/// Units currently ordered to this flare, each holding one reference.
		/// </summary>
		public global::haxe.root.Array units;
		
		/// <summary>
		/// Count of live links from the target, the squad and the units. Reaching zero stops the
		/// effect.
		/// </summary>
		public int refs;
	}
}
