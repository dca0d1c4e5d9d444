/*
 * Fills the in-progress panel of a chain card. Handle shows completed versus total cells and shows
 * the difficulty block only when the current stage offers more than one difficulty. It keeps the
 * continue callback, which ContinueClicked invokes until Dispose clears it.
 */
using System;
using Elravan.Locale;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class NpcChainSelectScreenInProgressElementHandler : MonoBehaviour
    {
        [SerializeField] private Text _currentProgress;
        [SerializeField] private Text _currentDifficulty;
        [SerializeField] private GameObject _difficultyContainer;

        private Action _onGoToClick;

        public void Handle(Action onGoToClick, ISharedLogic logic, NpcChainSelectScreenElementData data)
        {
            _onGoToClick = onGoToClick;

            // StageIndex indexes the definition's stages directly, so it must be a valid index for
            // this event.
            bool showDifficulty = data.ChainEventDef.stages[data.StageIndex].difficulties.Count > 1;
            
            int currentCellsCount = logic.Queries.NpcChain.GetCompletedCellsCountInNpcChain(data.NpcChainEventDefId);
            int totalCellsCount = logic.Queries.NpcChain.GetTotalCellsCountInNpcChain(data.NpcChainEventDefId);
            
            // Completed cells are capped at the total, e.g. 12 completed of 10 is shown as 10/10.
            currentCellsCount = Math.Min(currentCellsCount, totalCellsCount);
            _currentProgress.text = "current_max_format".Localize(currentCellsCount, totalCellsCount);
            
            _difficultyContainer.SetActive(showDifficulty);

            // The player's stored difficulty is compared with the lower-cased name of Hard; any
            // other value, including null, shows the normal label. The record lookup needs a
            // player record for this id, which the card's Init checks first.
            string key = logic.Data.self.npcChains[data.NpcChainEventDefId].difficulty 
                         == NpcChainSelectScreenAvailableElementHandler.Difficulties.Hard.ToString().ToLowerInvariant() ? "npcchain_select_dialog_hard_label" : "npcchain_select_dialog_normal_label";
            _currentDifficulty.text = key.Localize();
        }

        public void ContinueClicked()
        {
            // After Dispose the callback is null and the click does nothing.
            if (_onGoToClick != null)
                _onGoToClick();
        }

        public void Dispose()
        {
            _onGoToClick = null;
        }

        private void OnDestroy()
        {
            Dispose();
        }
    }
}
