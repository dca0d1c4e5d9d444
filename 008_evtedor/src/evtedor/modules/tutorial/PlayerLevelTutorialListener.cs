/*
 * Advances the tutorial when the player's level reaches a threshold. The listener keeps the
 * Context it was built with, and on each level change it asks the tutorial module to switch stage.
 * The Haxe runtime overrides expose the context field and levelChanged to dynamic access by name
 * hash.
 */
namespace evtedor.modules.tutorial
{
	public class PlayerLevelTutorialListener : haxe.lang.HxObject, haxe.lang.IHxObject, IPlayerChangeListener
	{
		public PlayerLevelTutorialListener(haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// The empty overload sets nothing. This constructor chains to it and then runs the static
		/// body, which stores ctx.
		/// </summary>
		public PlayerLevelTutorialListener(evtedor.Context ctx) : this(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.modules.tutorial.PlayerLevelTutorialListener.__hx_ctor_rambo_modules_tutorial_PlayerLevelTutorialListener(this, ctx);
		}
		
		
		public static void __hx_ctor_rambo_modules_tutorial_PlayerLevelTutorialListener(global::evtedor.modules.tutorial.PlayerLevelTutorialListener __hx_this, evtedor.Context ctx)
		{
			__hx_this.context = ctx;
		}
		
		
		public evtedor.Context context;
		
		public virtual void levelChanged(int level)
		{
			// Every level from 4 up sets the same stage, so each later level change repeats the
			// call. A level of 3 or below does nothing.
			if (level >= 4)
			{
				this.context.modules.tutorial.setTutorStage("enterName0");
			}
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = ((evtedor.Context) (value) );
					// Returning the assigned value lets a dynamic assignment yield it. Any other
					// hash is passed to the base class.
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
				case 427267567:
				{
					return this.context;
				}
				
				
				case 729430992:
				{
					return new haxe.lang.Closure(this, "levelChanged", 729430992);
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
				case 729430992:
				{
					// The first dynamic argument is converted to int before the call. Because
					// levelChanged returns nothing, the method falls through to return null.
					this.levelChanged(((int) (haxe.lang.Runtime.toInt(dynargs[0])) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		public override void __hx_getFields(haxe.root.Array<object> baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}
