/*
 * Exposes a location definition's deploy positions and prefab ids, and lets a separately supplied
 * ambient prefab id replace the definition's own.
 */
using lanvetor.rambo.defData;
using lanvetor.rambo.vector;

namespace Rambo.Models
{
	public class MapLocationInfo
	{
		private readonly LocationDef _def;
	    private readonly string _ambientPrefabId;

	    public MapLocationInfo(LocationDef def, string ambientPrefabId)
		{
			_def = def;
            _ambientPrefabId = ambientPrefabId;
		}

		public Vector[][] Deploy
		{
			get { return _def.deploy; }
		}

		public string PrefabId
		{
			get { return _def.prefabId; }
		}

	    public string AmbientPrefabId
	    {
	        // A null argument falls back to the definition's value.
	        get { return _ambientPrefabId ?? _def.ambientPrefabId; }
        }
	}
}
