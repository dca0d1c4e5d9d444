/*
 * Queues service results and applies them in one pass. setServices replaces the queue and
 * addServices appends to it. useServices hands each result's data to the handler registered under
 * its type, then records a UseService change carrying the result id in the transaction. After a
 * full pass the queue is replaced by a new empty array, so each result is applied once. Handlers
 * are looked up by type in a string map.
 */
using System;
using haxe.lang;
namespace evtedor.services{
	public class ServiceProcessor : haxe.lang.HxObject {
		
		public ServiceProcessor(haxe.lang.EmptyObject empty){
		}
		
		public ServiceProcessor(global::evtedor.core.TransactionManager transaction) {
			global::evtedor.services.ServiceProcessor.__hx_ctor_rambo_services_ServiceProcessor(this, transaction);
		}
		
		
		/// <summary>
		/// Starts with an empty queue and an empty handler map. A handler must be registered for
		/// every type before useServices runs, or the pass throws.
		/// </summary>
		protected static void __hx_ctor_rambo_services_ServiceProcessor(global::evtedor.services.ServiceProcessor __hx_this, global::evtedor.core.TransactionManager transaction) {
			__hx_this.transaction = transaction;
			__hx_this.serviceResults = new global::haxe.root.Array<object>(new object[]{});
			__hx_this.handlers = new global::haxe.ds.StringMap<object>();
		}
		
		
		public  global::haxe.root.Array<object> serviceResults;
		
		public  global::haxe.ds.StringMap<object> handlers;
		
		public  global::evtedor.core.TransactionManager transaction;
		
		/// <summary>
		/// Keeps the caller's array itself as the queue, not a copy, so later addServices calls
		/// also append to that array.
		/// </summary>
		public virtual   void setServices(global::haxe.root.Array<object> data) {
			this.serviceResults = data;
		}
		
		
		/// <summary>
		/// Pushes the elements in order; an empty array leaves the queue unchanged.
		/// </summary>
		public virtual   void addServices(global::haxe.root.Array<object> data) {
			int _g = 0;
			while (( _g < data.length )) {
				{
					this.serviceResults.push(data[_g++]);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Each result needs type, data and id fields. The handler runs before the change is
		/// recorded, so a throwing handler leaves no UseService change for that result. A result
		/// with an unregistered type throws, with a Russian message saying no handler is registered
		/// for the service. That stops the pass, leaving earlier results applied and the queue not
		/// cleared.
		/// </summary>
		public virtual   void useServices(double time) {
			{
				int _g = 0;
				global::haxe.root.Array<object> _g1 = this.serviceResults;
				while (( _g < ((global::haxe.root.Array<object>) (_g1) ).length )) {
					object serviceResult = ((object) (((global::haxe.root.Array<object>) (_g1) )[_g]) );
					_g++;
					global::evtedor.services.IServiceHandler handler = ((global::evtedor.services.IServiceHandler) (( ((global::haxe.ds.StringMap<object>) (this.handlers) )).@get(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(serviceResult, "type", 1292432058, true)) )))) );
					if (( handler == default(global::evtedor.services.IServiceHandler) )) {
						throw ((global::System.Exception) (new global::haxe.lang.HaxeException(( ( "Для сервиса " + global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(serviceResult, "type", 1292432058, true)) )) ) + " не зарегистрирован обработчик" ))) );
					}
					
					handler.useResult(time, ((object) (global::haxe.lang.Runtime.getField(serviceResult, "data", 1113806378, true)) ));
					this.transaction.changes.push(global::evtedor.core.Change.UseService(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(serviceResult, "id", 23515, true)) ))));
				}
				
			}
			// The queue is replaced rather than emptied, so an array passed to setServices keeps
			// its contents.
			this.serviceResults = new global::haxe.root.Array<object>(new object[]{});
		}
		
		
		public override   object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			switch (hash) {
				case 1266835934:
				{
					this.transaction = ((global::evtedor.core.TransactionManager) (@value) );
					return @value;
				}
				
				
				case 1428431209:
				{
					this.handlers = ((global::haxe.ds.StringMap<object>) (@value) );
					return @value;
				}
				
				
				case 1644725569:
				{
					this.serviceResults = ((global::haxe.root.Array<object>) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
			
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1062640133:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("useServices"), 1062640133)) );
				}
				
				
				case 380094943:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("addServices"), 380094943)) );
				}
				
				
				case 363617376:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("setServices"), 363617376)) );
				}
				
				
				case 1266835934:
				{
					return ((object) (this.transaction) );
				}
				
				
				case 1428431209:
				{
					return ((object) (this.handlers) );
				}
				
				
				case 1644725569:
				{
					return ((object) (this.serviceResults) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Each method takes its arguments from dynargs in order, and the call returns null because
		/// all three return nothing.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 1062640133:
				{
					this.useServices(global::haxe.lang.Runtime.toDouble(((object) (dynargs[0]) )));
					break;
				}
				
				
				case 380094943:
				{
					this.addServices(((global::haxe.root.Array<object>) (dynargs[0]) ));
					break;
				}
				
				
				case 363617376:
				{
					this.setServices(((global::haxe.root.Array<object>) (dynargs[0]) ));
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
		/// Lists the three fields, then appends the base class's names.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			baseArr.push("transaction");
			baseArr.push("handlers");
			baseArr.push("serviceResults");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
