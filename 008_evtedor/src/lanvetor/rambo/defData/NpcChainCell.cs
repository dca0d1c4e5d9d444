/*
 * Describes one cell of a chain: its coordinates, an optional nightmare group, the NPC it holds, a
 * reward score and the ids it unlocks. Nested values go to the Vector and NpcChainCell_npc
 * constructors, which parse their own parts, while scalars and the unlocks list are converted
 * here. NpcChains builds these cells as the values of its inner, integer-keyed maps.
 */
using System;
using lanvetor.rambo.vector;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class NpcChainCell
	{
		public    NpcChainCell(object value)
		{
			this._coords = new lanvetor.rambo.vector.Vector(Runtime.getField(value, "coords", 1216652318, true));
			// This is the only optional field in the cell. When the key is absent,
			// _nightmareGroupId stays null, so check HasValue before reading its value.
			if (haxe.root.Reflect.hasField(value, "nightmareGroupId"))
			{
				this._nightmareGroupId = ((System.Nullable<int>) (Runtime.toInt(Runtime.getField(value, "nightmareGroupId", 909044955, true))) );
			}
			
			this._npc = new lanvetor.rambo.defData.NpcChainCell_npc(Runtime.getField(value, "npc", 5495265, true));
			// The double from getField_f is truncated to int, so 12.7 becomes 12.
			this._rewardPoints = ((int) (Runtime.getField_f(value, "rewardPoints", 1370578674, true)) );
			{
				haxe.root.Array source = ((haxe.root.Array) (((haxe.root.Array) (Runtime.getField(value, "unlocks", 1971439919, true)) )) );
				int index = source.length;
				string[] items = new string[index];
				
				while (((int) (index--) ) > 0) 
				{
					items[index] = Runtime.toString(source.__get(index));
				}
				
				this._unlocks = items;
			}
		}
		
		
		public     string[] unlocks
		{
			get{ return this._get_unlocks(); }
		}
		
		
		public     int rewardPoints
		{
			get{ return this._get_rewardPoints(); }
		}
		
		
		public     lanvetor.rambo.defData.NpcChainCell_npc npc
		{
			get{ return this._get_npc(); }
		}
		
		
		public     System.Nullable<int> nightmareGroupId
		{
			get{ return this._get_nightmareGroupId(); }
		}
		
		
		public     lanvetor.rambo.vector.Vector coords
		{
			get{ return this._get_coords(); }
		}
		
		
		 protected    lanvetor.rambo.vector.Vector _coords;
		
		 /// <summary>
		 /// Null means the record had no nightmareGroupId key; a present key holding 0 gives 0, not
		 /// null.
		 /// </summary>
		 protected    System.Nullable<int> _nightmareGroupId;
		
		 protected    lanvetor.rambo.defData.NpcChainCell_npc _npc;
		
		 protected    int _rewardPoints;
		
		 protected    string[] _unlocks;
		
		
		 protected    lanvetor.rambo.vector.Vector _get_coords()
		{
			return this._coords;
		}
		
		
		 protected    System.Nullable<int> _get_nightmareGroupId()
		{
			return this._nightmareGroupId;
		}
		
		
		 protected    lanvetor.rambo.defData.NpcChainCell_npc _get_npc()
		{
			return this._npc;
		}
		
		
		 protected    int _get_rewardPoints()
		{
			return this._rewardPoints;
		}
		
		
		 protected    string[] _get_unlocks()
		{
			return this._unlocks;
		}
		
	}
}
