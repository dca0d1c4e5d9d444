/*
 * Reads and edits squad data under self.squads in the storage and derives per-unit capacity limits
 * from the definitions in defs. Both stores are set by the two-argument constructor through the
 * static __hx_ctor_rambo_client_StateSquads helper; the EmptyObject constructor leaves them unset.
 * Squad reads throw a wrapped "Value is null!" error when the path is missing, and setUnits edits
 * a copy of a squad before writing it back at its path. The __hx_ overrides let the Haxe runtime
 * get, set and call these members by name hash, passing any other hash to the base class.
 */
using System;
using haxe.root;

namespace evtedor.client
{
	public class StateSquads : haxe.lang.HxObject
	{
		public evtedor.core.DataStorage storage;

		public evtedor.core.DefStorage defs;

		public StateSquads(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public StateSquads(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs)
		{
			__hx_ctor_rambo_client_StateSquads(this, storage, defs);
		}
		
		
		protected static void __hx_ctor_rambo_client_StateSquads(evtedor.client.StateSquads __hx_this, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
		}
		
		
		/// <summary>
		/// Returns the squad ids in orderedKeys order; throws when self or self.squads is missing.
		/// </summary>
		public virtual  haxe.root.Array getSquadsKeys()
		{
			object maybeSelf = haxe.lang.Runtime.getField(storage.data, "self", 1280347020, true);
			object maybeSquads = ( (( maybeSelf != null )) ? (haxe.lang.Runtime.getField(maybeSelf, "squads", 1492251769, true)) : (((object) (null) )) );
			object squads;
			if ((maybeSquads != null)){
				squads = maybeSquads;
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateSquads.hx:20: characters 16-47)");
			}
			
			return haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (squads) ));
		}
		
		
		/// <summary>
		/// Throws for an unknown key rather than returning null, which also stops setUnits before
		/// any write.
		/// </summary>
		public virtual  object getSquad(string key)
		{
			object maybeSelf = haxe.lang.Runtime.getField(storage.data, "self", 1280347020, true);
			object maybeSquads = ( (( maybeSelf != null )) ? (haxe.lang.Runtime.getField(maybeSelf, "squads", 1492251769, true)) : (((object) (null) )) );
			object maybeSquad = ( (( maybeSquads != null )) ? (haxe.root.Reflect.field(maybeSquads, key)) : (((object) (null) )) );
			object squad;
			if ((maybeSquad != null)){
				squad = maybeSquad;
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateSquads.hx:24: characters 16-52)");
			}
			
			return squad;
		}
		
		
		/// <summary>
		/// Replaces the squad's units field with a new object of two fields, the units string and
		/// count stored as a double, so earlier contents of units are dropped. The squad passes
		/// through CopyObject.copyObjectDynamic, and the result is written to
		/// self.squads.&lt;squadId&gt;.
		/// </summary>
		public virtual  void  setUnits(string squadId, string units, int count)
		{
			object squad = evtedor.core.CopyObject.copyObjectDynamic(this.getSquad(squadId));
			haxe.lang.Runtime.setField(squad, "units", 652700015, new haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{units}, new int[]{1248019663}, new double[]{((double) (count) )}));
			this.storage._set(new haxe.root.Array<object>(new object[]{"self", "squads", squadId}), ((object) (squad) ));
		}
		
		
		/// <summary>
		/// For each unit in the units definitions, the limit is floor(capacity of training-ground
		/// level tgLevel / the unit's requiredSpace). For example, capacity 50 and requiredSpace 3
		/// give floor(16.67) = 16. Throws when the trainingGround or a unit definition is missing.
		/// </summary>
		public virtual  object getUnitLimits(int tgLevel)
		{
			object maybeTrainingGroundData = this.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", "trainingGround"}));
			if ((maybeTrainingGroundData != null)){
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateSquads.hx:37: characters 33-88)");
			}
			
			// tgLevel indexes the levels array directly, so level 0 selects its first entry.
			object tgLevelData = ((Array<object>) (haxe.lang.Runtime.getField(CastTools.to_TrainingGroundDef(maybeTrainingGroundData), "levels", 609205871, true)) ).__get(tgLevel);
			Array<object> unitIds = ((Array<object>) (haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(this.defs._get(new haxe.root.Array<object>(new object[]{"units"})))) );
			object result = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			{
				int _g1 = 0; int _g = unitIds.length;
				while (( _g1 < _g )){
					string unit = haxe.lang.Runtime.toString(unitIds[_g1]);
					++_g1;
					object maybeUnit = this.defs._get(new haxe.root.Array<object>(new object[]{"units", unit}));
					if ((maybeUnit != null)){
					}
					else {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateSquads.hx:43: characters 27-55)");
					}
					
					// Both operands are cast to double before dividing, and Math.Floor rounds the
					// quotient down before the int cast stores it under the unit id.
					haxe.root.Reflect.setField(result, unit, ((object) ((int) System.Math.Floor((double) (int) haxe.lang.Runtime.getField_f(tgLevelData, "capacity", 1136329018, true) / (double) (int) haxe.lang.Runtime.getField_f(maybeUnit, "requiredSpace", 975901415, true)))));
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Unit ids are the definition keys in orderedKeys order, the same list getUnitLimits
		/// walks.
		/// </summary>
		public virtual  haxe.root.Array getUnitsList()
		{
			return haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(this.defs._get(new haxe.root.Array<object>(new object[]{"units"})));
		}
		
		
		/// <summary>
		/// Sets defs or storage by hash; for other hashes, the field name and value go to the base
		/// implementation.
		/// </summary>
		public override  object __hx_setField(string @field, int hash, object @value, bool handleProperties)
		{
			switch (hash)
			{
				case 1114002190:
				{
					this.defs = ((evtedor.core.DefStorage) (@value) );
					return @value;
				}
				
				
				case 1151917883:
				{
					this.storage = ((evtedor.core.DataStorage) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, @value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Field hashes return the stored references; method hashes return a Closure bound to this
		/// instance with the method's name and hash.
		/// </summary>
		public override  object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1114002190:
				{
					return this.defs;
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 1689072119:
				{
					return new haxe.lang.Closure(this, "getUnitsList", 1689072119);
				}
				
				
				case 1345292978:
				{
					return new haxe.lang.Closure(this, "getUnitLimits", 1345292978);
				}
				
				
				case 891015789:
				{
					return new haxe.lang.Closure(this, "setUnits", 891015789);
				}
				
				
				case 1643511364:
				{
					return new haxe.lang.Closure(this, "getSquad", 1643511364);
				}
				
				
				case 617254723:
				{
					return new haxe.lang.Closure(this, "getSquadsKeys", 617254723);
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dispatches calls by hash, converting dynargs with Runtime.toInt or Runtime.toString.
		/// setUnits has no result, so that case breaks out and the method returns default(object),
		/// which is null.
		/// </summary>
		public override  object __hx_invokeField(string @field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 1689072119:
				{
					return this.getUnitsList();
				}
				
				
				case 1345292978:
				{
					return this.getUnitLimits(((int) (haxe.lang.Runtime.toInt(dynargs[0])) ));
				}
				
				
				case 891015789:
				{
					this.setUnits(((string) (haxe.lang.Runtime.toString(dynargs[0])) ), ((string) (haxe.lang.Runtime.toString(dynargs[1])) ), ((int) (haxe.lang.Runtime.toInt(dynargs[2])) ));
					break;
				}
				
				
				case 1643511364:
				{
					return this.getSquad(((string) (haxe.lang.Runtime.toString(dynargs[0])) ));
				}
				
				
				case 617254723:
				{
					return this.getSquadsKeys();
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Adds this class's two data fields before the base adds its own.
		/// </summary>
		public override  void  __hx_getFields(haxe.root.Array<object> baseArr)
		{
			baseArr.push("defs");
			baseArr.push("storage");
			base.__hx_getFields(baseArr);
		}
		
	}
}
