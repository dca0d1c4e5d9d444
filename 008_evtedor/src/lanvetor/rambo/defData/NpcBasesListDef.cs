/*
 * Copies two string lists, hard and normal, from a dynamic record into string arrays at
 * construction, keeping element order. Both lists are read unconditionally and exposed read-only.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class NpcBasesListDef
	{
		public    NpcBasesListDef(object value)
		{
			{
				haxe.root.Array source = ((haxe.root.Array) (((haxe.root.Array) (Runtime.getField(value, "hard", 1158164203, true)) )) );
				int index = source.length;
				string[] items = new string[index];
				
				// Counting down from the length writes index 0 last. Each element goes through
				// Runtime.toString, and an empty source gives an empty array rather than null.
				while (((int) (index--) ) > 0) 
				{
					items[index] = Runtime.toString(source.__get(index));
				}
				
				this._hard = items;
			}
			{
				haxe.root.Array source = ((haxe.root.Array) (((haxe.root.Array) (Runtime.getField(value, "normal", 812216871, true)) )) );
				int index = source.length;
				string[] items = new string[index];
				
				while (((int) (index--) ) > 0) 
				{
					items[index] = Runtime.toString(source.__get(index));
				}
				
				this._normal = items;
			}
		}
		
		
		public     string[] normal
		{
			get{ return this._get_normal(); }
		}
		
		
		public     string[] hard
		{
			get{ return this._get_hard(); }
		}
		
		
		 protected   string[] _hard;
		
		 protected   string[] _normal;
		
		
		 protected   string[] _get_hard()
		{
			return this._hard;
		}
		
		
		 protected   string[] _get_normal()
		{
			return this._normal;
		}
		
	}
}
