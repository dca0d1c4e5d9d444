/*
 * Reacts to a rejected clan join request by deleting the player's stored clanRequestId when it
 * equals the notice's clanId, then queuing a ClanRequestRejected client event on the transaction
 * manager. The handler holds a DataStorage and a TransactionManager. The EmptyObject constructor
 * does nothing, and the public constructor chains to it and then runs the static __hx_ctor method
 * that assigns both fields. The __hx_ overrides give dynamic access to both fields and to
 * useResult by field-name hash.
 */
namespace evtedor.services.handlers
{
	/// <summary>
	/// Handles a rejected clan join request.
	/// </summary>
	public class ClanRequestRejectServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, evtedor.services.IServiceHandler
	{
		public ClanRequestRejectServiceHandler(haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// useResult dereferences both arguments, so neither may be null when a result arrives.
		/// </summary>
		public ClanRequestRejectServiceHandler(global::evtedor.core.DataStorage storage, global::evtedor.core.TransactionManager clientEvents) : this(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.services.handlers.ClanRequestRejectServiceHandler.__hx_ctor_rambo_services_ClanRequestRejectServiceHandler(this, storage, clientEvents);
		}
		
		
		public static void __hx_ctor_rambo_services_ClanRequestRejectServiceHandler(global::evtedor.services.handlers.ClanRequestRejectServiceHandler __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.TransactionManager clientEvents)
		{
			__hx_this.storage = storage;
			__hx_this.clientEvents = clientEvents;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.TransactionManager clientEvents;
		
		/// <summary>
		/// Only data.clanId is read, and the time argument is unused. When the stored request
		/// converts to a null string, the delete is skipped.
		/// </summary>
		public virtual void useResult(double time, object data)
		{
			string playerRequest = haxe.lang.Runtime.toString(this.storage._get(new haxe.root.Array<object>(new object[]{"self", "clanRequestId"})));
			// The pending request is cleared only when it belongs to the rejected clan. A request
			// to another clan stays.
			if (( ( ! (string.Equals(playerRequest, default(string))) ) && string.Equals(playerRequest, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(data, "clanId", 84724049, true))) ))
			{
				this.storage._delete(new haxe.root.Array<object>(new object[]{"self", "clanRequestId"}));
			}
			
			// The client event is pushed even if nothing was deleted.
			this.clientEvents.changes.push(evtedor.core.Change.ClientEvent(evtedor.client.ClientEvent.ClanRequestRejected));
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				// This hash is the one the class maps to storage in both __hx_setField and
				// __hx_getField, so the two switches must stay in step.
				case 1151917883:
				{
					this.storage = ((global::evtedor.core.DataStorage) (value) );
					return value;
				}
				
				
				case 420206532:
				{
					// The cast throws InvalidCastException when value is of another type. A null
					// value is stored as null.
					this.clientEvents = ((global::evtedor.core.TransactionManager) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 420206532:
				{
					return this.clientEvents;
				}
				
				
				case 1057945732:
				{
					return new haxe.lang.Closure(this, "useResult", 1057945732);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 1057945732:
				{
					this.useResult(((double) (haxe.lang.Runtime.toDouble(dynargs[0])) ), dynargs[1]);
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		/// <summary>
		/// The names are pushed before the base call, so this class's fields come first in the
		/// list.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array<object> baseArr)
		{
			baseArr.push("clientEvents");
			baseArr.push("storage");
			base.__hx_getFields(baseArr);
		}
		
	}
}
