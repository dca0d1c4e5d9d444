/*
 * Listens to map changes for command posts that are added or raised on the primary owned map. For
 * each one, it writes an entry under self.actions for every ability the post's levels name, up to
 * the post's current level. Entries are only created, never changed, so running it again for the
 * same post is harmless and keeps any progress already stored.
 */
namespace evtedor.modules._MapModule
{
	/// <summary>
	/// A command post unlocks the abilities its levels name. When one is placed or reaches a new
	/// level on the player's own map, every ability up to its level that the player does not have yet
	/// is stored at level 0: known, but to be researched before use.
	/// </summary>
	public class CommandPostLevelListener : global::haxe.lang.HxObject, global::evtedor.modules.IMapChangeListener
	{
		public CommandPostLevelListener(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public CommandPostLevelListener(global::evtedor.Context context)
		{
			global::evtedor.modules._MapModule.CommandPostLevelListener.__hx_ctor_rambo_modules__MapModule_CommandPostLevelListener(this, context);
		}
		
		
		protected static void __hx_ctor_rambo_modules__MapModule_CommandPostLevelListener(global::evtedor.modules._MapModule.CommandPostLevelListener __hx_this, global::evtedor.Context context)
		{
			__hx_this.context = context;
		}
		
		
		public global::evtedor.Context context;
		
		public virtual void unlockAbilities(object item)
		{
			// On any other map, such as another player's, nothing is unlocked.
			if (( ! (this.context.modules.mapStorage.queries.isPrimaryOwnedMap()) ))
			{
				return;
			}
			
			object def = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			object commandPost = ( (( def != null )) ? (global::evtedor.CastTools.as_CommandPostDef(def)) : (null) );
			if (( commandPost == null ))
			{
				return;
			}
			
			global::haxe.root.Array levels = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(commandPost, "levels", 609205871, true)) );
			int level = ((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) );
			int i = 0;
			// Both bounds matter. A post at level 2 reads levels 0, 1 and 2. A level beyond the
			// table stops at the last entry, so level 7 with five entries reads 0 to 4.
			while (( ( i <= level ) && ( i < levels.length ) ))
			{
				string ability = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(levels.__get(i++), "ability", 761356714, false));
				// Levels without an ability are skipped. An existing entry is left alone, so an
				// ability researched earlier keeps its state.
				if (( ( ability != null ) && ( this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "actions", ability})) == null ) ))
				{
					// The new entry holds the text "idle" and the number 0.
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "actions", ability}), new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{1919096196}, new double[]{0}));
				}
				
			}
			
		}
		
		
		public virtual void itemAdded(object item)
		{
			this.unlockAbilities(item);
		}
		
		
		public virtual void itemRemoved(object item)
		{
		}
		
		
		public virtual void itemStateChanged(object item, object oldState)
		{
		}
		
		
		public virtual void itemLevelChanged(object item, int oldLevel)
		{
			this.unlockAbilities(item);
		}
		
		
		public virtual void itemMoved(object item)
		{
		}
		
	}
}
