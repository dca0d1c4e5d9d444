/*
 * Turns experience into a level, and a level into its experience threshold, from a list of level
 * definitions that each carry an exp field. getLevel counts the leading entries whose exp is
 * reached. getExpFromLevel reads a threshold back by index. Both clamp anything past the end to
 * the last entry.
 */
using System;
using haxe.lang;

namespace evtedor.modules.player{
	public class DefBasedLevelProvider : haxe.lang.HxObject, LevelProvider
	{
		public   DefBasedLevelProvider(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public   DefBasedLevelProvider(global::haxe.root.Array levels)
		{
			evtedor.modules.player.DefBasedLevelProvider.__hx_ctor_rambo_modules_player_DefBasedLevelProvider(this, levels);
		}
		
		
		protected static   void __hx_ctor_rambo_modules_player_DefBasedLevelProvider(evtedor.modules.player.DefBasedLevelProvider __hx_this, global::haxe.root.Array levels)
		{
			__hx_this.levels = levels;
		}
		
		
		/// <summary>
		/// Level definitions must be in ascending exp order, because getLevel stops at the first
		/// entry above the given exp.
		/// </summary>
		public   global::haxe.root.Array levels;
		
		/// <summary>
		/// Example with thresholds [0, 100, 300]: exp 150 passes 0 and 100 and stops at 300, giving
		/// 2. exp 500 passes all three, and the count 3 is clamped to 2. An empty list gives -1.
		/// </summary>
		public virtual   int getLevel(int exp)
		{
			int levelsLength = ((int) (0) );
			{
				int index = 0;
				global::haxe.root.Array levelDefs = this.levels;
				while (( index < levelDefs.length ))
				{
					object level = levelDefs.__get(index);
					index++;
					if (( exp < ((int) (global::haxe.lang.Runtime.getField_f(level, "exp", 5049501, true)) ) ))
					{
						break;
					}
					
					levelsLength++;
				}
				
			}
			
			if (( levelsLength >= this.levels.length ))
			{
				levelsLength = ( this.levels.length - 1 );
			}
			
			return levelsLength;
		}
		
		
		/// <summary>
		/// With thresholds [0, 100, 300], level 0 gives 0 and level 2 gives levels[1].exp = 100.
		/// Level 5 gives the last threshold, 300. Negative levels throw.
		/// </summary>
		public virtual   int getExpFromLevel(int level)
		{
			if (( level < 0 ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Illegal value of level: ", global::haxe.lang.Runtime.toString(( ( (object) (level) ) ))));
			}
			
			if (( level == 0 ))
			{
				return 0;
			}
			
			if (( level >= this.levels.length ))
			{
				return ((int) (global::haxe.lang.Runtime.getField_f(this.levels.__get(( this.levels.length - 1 )), "exp", 5049501, true)) );
			}
			
			return ((int) (global::haxe.lang.Runtime.getField_f(this.levels.__get(( level - 1 )), "exp", 5049501, true)) );
		}
		
		
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 609205871:
				{
					this.levels = (( global::haxe.root.Array ) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1694903571:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 1379542286:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 609205871:
				{
					return this.levels;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic call by field hash for getLevel and getExpFromLevel, converting the argument to
		/// int.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 1694903571:
				{
					return this.getExpFromLevel(( ( (int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ) ));
				}
				
				
				case 1379542286:
				{
					return this.getLevel(( ( (int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ) ));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
		}
		
		
		public override   void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("levels");
			base.__hx_getFields(baseArr);
		}
		
		
	}
	
	
}
