/*
 * Feeds a location loader the location and ambient prefab ids from a battle map definition, placed
 * under the battle parent type.
 */
using Rambo.Locations;
using evtedor.battle;

namespace Rambo.Common
{
    public class BattleLocationLoader : LocationLoader
    {
        private readonly MapDef _mapDef;

        public BattleLocationLoader(MapDef mapDef)
        {
            _mapDef = mapDef;
        }

        protected override string LocationPrefabId => _mapDef.prefab;

        protected override string AmbientPrefabId => _mapDef.ambient;

        protected override GoType LocationParentType => GoType.Battle;
    }
}
