/*
 * Builds the localized title and description shown for a battle replay story. Each public Generate
 * method picks an action name, an object name, a description localization key and an icon. Create
 * turns these into a ReplayStoryData. The title always names the player from the shared logic's
 * data and then the opponent, while the description names only the opponent.
 */
using Elravan.Locale;
using Rambo.SharedLogic;

namespace Rambo.Services.ServerAdapter
{
    /// <summary>
    /// Makes the replay story of a battle report: the player's attack on an NPC base, a revenge,
    /// the defence of a mine or of the base. The opponent is the report's aggressor unless another
    /// name is given.
    /// </summary>
    public class ReplayStoryDataProvider
    {
        private readonly ISharedLogic _logic;
        private readonly string _opponentName;
        private readonly lanvetor.rambo.battleReport.BattleReport _battleReport;

        public ReplayStoryDataProvider(ISharedLogic logic, string opponentName, lanvetor.rambo.battleReport.BattleReport battleReport)
        {
            _logic = logic;
            _opponentName = opponentName;
            _battleReport = battleReport;
        }

        private string OpponentName
        {
            // Three-step fallback. If opponentName is null and the report's aggressorName is "X",
            // the result is "X". If both are null, the result is an empty string, so Localize
            // never gets a null name.
            get { return _opponentName ?? _battleReport.aggressorName ?? string.Empty; }
        }

        public ReplayStoryData GenerateNpcDesc()
        {
            return Create("attack", "npc_base", "open_graph_story_replay_npc", "replay_npc");
        }

        public ReplayStoryData GenerateRevengeDesc()
        {
            return Create("take_revenge", "player", "open_graph_story_replay_revenge", "replay_revenge");
        }

        public ReplayStoryData GenerateMineDesc()
        {
            return Create("defend", "mine", "open_graph_story_replay_mine", "replay_mine");
        }

        public ReplayStoryData GeneratePlayerDesc(bool isAttack)
        {
            // isAttack picks between an attack on a player and the defence of one's own base. Each
            // choice has its own description key and icon.
            return isAttack
                ? Create("attack", "player", "open_graph_story_replay_attack", "replay_attack")
                : Create("defend", "base", "open_graph_story_replay_defence", "replay_defence");
        }

        private ReplayStoryData Create(string actionName, string objectName, string descriptionKey, string icon)
        {
            // The title key is the same for every story kind and is formatted with the player's
            // name, then the opponent's. Only the description key changes, and it takes the
            // opponent name alone. Localize's result is cast to string.
            return new ReplayStoryData
            {
                ActionName = actionName,
                ObjectName = objectName,
                Title = (string)"open_graph_story_replay_title".Localize(_logic.Data.self.player.name, OpponentName),
                Description = (string)descriptionKey.Localize(OpponentName),
                Icon = icon
            };
        }
    }
}
