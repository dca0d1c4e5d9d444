/*
 * Holds the main, extra and destroyed prefab ids chosen for one object def, level and state; the
 * extra and destroyed ids may be null.
 */
namespace Rambo.Battle.Initialization
{
	public class MapItemPrefabs
	{
		public MapItemPrefabs(string prefabId, string extraPrefabId, string destroyedPrefabId)
		{
			PrefabId = prefabId;
			ExtraPrefabId = extraPrefabId;
			DestroyedPrefabId = destroyedPrefabId;
		}

		public string PrefabId { get; private set; }
		public string ExtraPrefabId { get; private set; }
		public string DestroyedPrefabId { get; private set; }
	}
}
