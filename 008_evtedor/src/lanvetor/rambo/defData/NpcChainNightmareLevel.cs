/*
 * Describes one nightmare level: two optional prefab id strings and a required gains block, parsed
 * into a NightmareBattleModifier that carries damage and health values.
 */
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class NpcChainNightmareLevel
	{
		public    NpcChainNightmareLevel(object value)
		{
			// Each prefab id is copied only when its key exists, so either property may be null
			// independently of the other.
			if (haxe.root.Reflect.hasField(value, "ambientPrefabId"))
			{
				this._ambientPrefabId = Runtime.toString(Runtime.getField(value, "ambientPrefabId", 1361110967, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "basePrefabId"))
			{
				this._basePrefabId = Runtime.toString(Runtime.getField(value, "basePrefabId", 1541822640, true));
			}
			
			// gains is read without a presence check and wrapped in a new NightmareBattleModifier,
			// whose constructor reads damage and health from it.
			this._gains = new lanvetor.rambo.defData.NightmareBattleModifier(Runtime.getField(value, "gains", 246644500, true));
		}
		
		
		public     lanvetor.rambo.defData.NightmareBattleModifier gains
		{
			get{ return this._get_gains(); }
		}
		
		
		public     string basePrefabId
		{
			get{ return this._get_basePrefabId(); }
		}
		
		
		public     string ambientPrefabId
		{
			get{ return this._get_ambientPrefabId(); }
		}
		
		
		 protected   string _ambientPrefabId;
		
		 protected   string _basePrefabId;
		
		 protected   lanvetor.rambo.defData.NightmareBattleModifier _gains;
		
		
		 protected   string _get_ambientPrefabId()
		{
			return this._ambientPrefabId;
		}
		
		
		 protected   string _get_basePrefabId()
		{
			return this._basePrefabId;
		}
		
		
		 protected   lanvetor.rambo.defData.NightmareBattleModifier _get_gains()
		{
			return this._gains;
		}
		
	}
}
