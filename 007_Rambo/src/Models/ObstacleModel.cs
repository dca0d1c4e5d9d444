/*
 * Map item model for obstacles. The prefab id and the display name from the definition may hold a
 * {terrainType} placeholder, which is replaced by the current map's terrain type. Clear sends the
 * clear-obstacle command for this item.
 */
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;
using Elravan.Common;
using Elravan.Locale;

namespace Rambo.Models
{
    public class ObstacleModel : MapItemModel<ObstacleDef, ObstacleLevelDef>
    {
        private const string _terrainTypePlaceholder = "{terrainType}";
        
        public ObstacleModel(MapItem item, ObstacleDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler,
            ObstaclesController obstaclesController, IDataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        public void Clear(bool spendReal)
        {
            _sharedLogic.Commands.ClearObstacle(ItemId, spendReal, null);
        }

        /// <summary>
        /// Replaces every occurrence, e.g. "rock_{terrainType}" with terrain "sand" gives
        /// "rock_sand"; an id without the placeholder comes back unchanged.
        /// </summary>
        public static string GetModifiedPrefabId(string prefabId, string terrainType)
        {
            prefabId = prefabId.Replace(_terrainTypePlaceholder, terrainType);

            return prefabId;
        }
        
        public override string GetPrefabId()
        {
            var prefabId = base.GetPrefabId();

            return GetModifiedPrefabId(prefabId, _dataCenter.MapModel.GetTerrainType());
        }
        
        /// <summary>
        /// Empty when the item has no definition; otherwise the substituted name id is used as the
        /// localisation key.
        /// </summary>
        public override string GetObjectNameText()
        {
            if (MapItemDef == null)
            {
                return string.Empty;
            }
            
            var nameId = MapItemDef.name;
            var terrainType = _dataCenter.MapModel.GetTerrainType();
            
            nameId = nameId.Replace(_terrainTypePlaceholder, terrainType);

            return nameId.Localize();
        }
    }
}
