/*
 * Holds the NPC side of a chain cell. Location and mapId are always read, while baseName,
 * basePrefabId and playerName are copied only when the record contains them. Absent keys leave the
 * matching property null, so a null here marks a missing key rather than a value that was read.
 */
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class NpcChainCell_npc
	{
		public    NpcChainCell_npc(object value)
		{
			// Each of the three optional checks is independent, so any mix of baseName,
			// basePrefabId and playerName may be null on the same instance.
			if (haxe.root.Reflect.hasField(value, "baseName"))
			{
				this._baseName = Runtime.toString(Runtime.getField(value, "baseName", 2102223612, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "basePrefabId"))
			{
				this._basePrefabId = Runtime.toString(Runtime.getField(value, "basePrefabId", 1541822640, true));
			}
			
			// Unlike the fields around them, location and mapId are read without a presence check.
			this._location = Runtime.toString(Runtime.getField(value, "location", 1699114549, true));
			this._mapId = Runtime.toString(Runtime.getField(value, "mapId", 52439447, true));
			if (haxe.root.Reflect.hasField(value, "playerName"))
			{
				this._playerName = Runtime.toString(Runtime.getField(value, "playerName", 734088780, true));
			}
			
		}
		
		
		public     string playerName
		{
			get{ return this._get_playerName(); }
		}
		
		
		public     string mapId
		{
			get{ return this._get_mapId(); }
		}
		
		
		public     string location
		{
			get{ return this._get_location(); }
		}
		
		
		public     string basePrefabId
		{
			get{ return this._get_basePrefabId(); }
		}
		
		
		public     string baseName
		{
			get{ return this._get_baseName(); }
		}
		
		
		 protected   string _baseName;
		
		 protected   string _basePrefabId;
		
		 protected   string _location;
		
		 protected   string _mapId;
		
		 protected   string _playerName;
		
		
		 protected   string _get_baseName()
		{
			return this._baseName;
		}
		
		
		 protected   string _get_basePrefabId()
		{
			return this._basePrefabId;
		}
		
		
		 protected   string _get_location()
		{
			return this._location;
		}
		
		
		 protected   string _get_mapId()
		{
			return this._mapId;
		}
		
		
		 protected   string _get_playerName()
		{
			return this._playerName;
		}
		
	}
}
