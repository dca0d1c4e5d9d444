using Elravan.Common;
using lanvetor.rambo.defData;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Elravan.Locale;
using lanvetor.rambo.gameData;

namespace Rambo.GlobalMap
{
    /// <summary>
    /// Map item for a mine. Its level follows the mine cell's own level field.
    /// </summary>
    public class MineMapItem : GlobalMapItem
    {
        public MineMapItem(MineMapCell cell,ISharedLogic logic, IDataCenter dataCenter, ITickScheduler tickScheduler) : base(cell,logic,dataCenter, tickScheduler)
        {
        }

        protected override void InitLevel()
        {
            var mineCell = _cell as MineMapCell;

            Level = mineCell.mineLevel;

            // Keeps Level in sync and raises LevelChanged whenever the cell reports a new mine
            // level.
            mineCell.mineLevelChanged += OnMineLevelChanged;
        }

        private void OnMineLevelChanged(int? level)
        {
            Level = level;
            InvokeLevelChanged();
        }

        public override string Name
        {
            get
            {
                // Name order: the player's name for their own mine, then the cell's owner name,
                // then the localized prefab id. A mine no player holds (an NPC's) has no owner's
                // name: its cell's name is the NPC's key.
                if (IsOwn && !string.IsNullOrEmpty(_dataCenter.PlayerModel.Name))
                    return "players_mine_name".Localize(_dataCenter.PlayerModel.Name);

                if (!string.IsNullOrEmpty(PlayerId) && !string.IsNullOrEmpty(_cell.name))
                    return "players_mine_name".Localize(_cell.name);

                return Def.prefabId.Localize();
            }
        }
    }
}
