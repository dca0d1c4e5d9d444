/*
 * Holds a mutable list of events in one public Array field and exposes it to name-based dynamic
 * access. Setting, getting and field listing each handle the events case by its hash and pass
 * every other field to the base class.
 */
namespace evtedor {
	public class CommandEvents : haxe.lang.HxObject {
		/// <summary>
		/// Skips all setup, so events stays null until it is assigned.
		/// </summary>
		public CommandEvents(haxe.lang.EmptyObject empty) {
		}
		
		/// <summary>
		/// Starts with an empty events array through the static helper.
		/// </summary>
		public CommandEvents() {
			global::evtedor.CommandEvents.__hx_ctor_rambo_CommandEvents(this);
		}
		
		
		protected static void __hx_ctor_rambo_CommandEvents(global::evtedor.CommandEvents __hx_this) {
			__hx_this.events = new global::haxe.root.Array(new object[]{});
		}
		
		public global::haxe.root.Array events;
		
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			unchecked {
#line default
#line default
				switch (hash) {
					case 376065817:
					{
						// Casts the incoming value to Array, so a non-null value of another type
						// throws here.
						this.events = ((global::haxe.root.Array) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(@field, hash, value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
#line default
#line default
				switch (hash) {
					case 376065817:
					{
						return this.events;
					}
					
					
					default:
					{
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("events");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
	}
}
