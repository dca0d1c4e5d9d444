/*
 * Describes what a battle preview screen shows: units title and list, attack price, rewards and
 * enemy scout data. It also exposes an init flag and a BackButtonType that names the screen the
 * back button targets.
 */
using System.Collections.Generic;
using Elravan.Common;
using evtedor.battle;
using Rambo.GlobalMap;

namespace Rambo.Gui.Controllers.PreviewScreens {
    public interface IScreenPreviewViewModel : IViewModel {
        string UnitsTitle { get; }
        int AttackPrice { get; }
        List<RewardAppearanceViewModel> Rewards { get; }

        List<SquadElementParams> Units { get; }
        EnemyScoutParams EnemyParams { get; }

        bool IsInited { get; }
        BackButtonType BackType { get; }
    }

    public enum BackButtonType {
        Home,
        GlobalMap,
        Carrier,
        ClanWar,
        NpcChain,
    }
}
