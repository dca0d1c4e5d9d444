/*
 * Map item model for a weapon storage that adds nothing to the base MapItemModel and only fixes
 * its def types to WeaponStorageDef and MapItemLevelDef.
 */
namespace Rambo.Models {
    using Elravan.Common;
    using Services.ModelServices;
    using SharedLogic;
    using lanvetor.rambo.defData;
    using lanvetor.rambo.gameData;

    public class WeaponStorageModel : MapItemModel<WeaponStorageDef, MapItemLevelDef> {
        public WeaponStorageModel(MapItem item, WeaponStorageDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter ) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter ) {
        }
    }
}
