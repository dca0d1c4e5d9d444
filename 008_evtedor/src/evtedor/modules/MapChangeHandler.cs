/*
 * Fans each map item change out to every registered IMapChangeListener. The owner adds listeners,
 * then calls one of the five item methods for each change, and each method walks the shared
 * listeners array from the front.
 */
namespace evtedor.modules
{
	/// <summary>
	/// Hands every change of a map item (added, removed, moved, new state, new level) to the
	/// listeners, in the order they were added.
	/// </summary>
	public class MapChangeHandler : global::haxe.lang.HxObject
	{
		public MapChangeHandler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public MapChangeHandler()
		{
			global::evtedor.modules.MapChangeHandler.__hx_ctor_rambo_modules_MapChangeHandler(this);
		}
		
		
		/// <summary>
		/// The list starts empty, so a change reported before any addListener call reaches nobody.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_MapChangeHandler(global::evtedor.modules.MapChangeHandler __hx_this)
		{
			__hx_this.listeners = new global::haxe.root.Array<object>(new object[]{});
		}
		
		
		public global::haxe.root.Array<object> listeners;
		
		/// <summary>
		/// There is no duplicate check, so a listener added twice receives each change twice.
		/// </summary>
		public virtual void addListener(global::evtedor.modules.IMapChangeListener listener)
		{
			this.listeners.push(listener);
		}
		
		
		public virtual void itemAdded(object item)
		{
			int i = 0;
			// The length is read on every pass, so a listener added while a change is being
			// dispatched is also called for that same change. An exception from one listener stops
			// the listeners after it from hearing the change.
			while (( i < this.listeners.length ))
			{
				((global::evtedor.modules.IMapChangeListener) (this.listeners.__get(i++)) ).itemAdded(item);
			}
			
		}
		
		
		public virtual void itemRemoved(object item)
		{
			int i = 0;
			while (( i < this.listeners.length ))
			{
				((global::evtedor.modules.IMapChangeListener) (this.listeners.__get(i++)) ).itemRemoved(item);
			}
			
		}
		
		
		public virtual void itemMoved(object item)
		{
			int i = 0;
			while (( i < this.listeners.length ))
			{
				((global::evtedor.modules.IMapChangeListener) (this.listeners.__get(i++)) ).itemMoved(item);
			}
			
		}
		
		
		public virtual void itemStateChanged(object item, object oldState)
		{
			int i = 0;
			while (( i < this.listeners.length ))
			{
				((global::evtedor.modules.IMapChangeListener) (this.listeners.__get(i++)) ).itemStateChanged(item, oldState);
			}
			
		}
		
		
		public virtual void itemLevelChanged(object item, int oldLevel)
		{
			int i = 0;
			while (( i < this.listeners.length ))
			{
				((global::evtedor.modules.IMapChangeListener) (this.listeners.__get(i++)) ).itemLevelChanged(item, oldLevel);
			}
			
		}
		
	}
}
