/*
 * Picks one hint text and color from four chain-event queries on the last opened event. The
 * conditions cover every combination of those results, so exactly one branch runs on each call.
 * The text object is activated before the branches run.
 */
using Rambo.Gui.Controllers;
using Elravan.Locale;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

public class NpcChainHintsController : MonoBehaviour
{
    [SerializeField] private Text _hint;
    [SerializeField] private ColorsMap _colorsMap;

    public void UpdateHints(IDataCenter _dataCenter, ISharedLogic _logic)
    {
        var npcChainEventId = _dataCenter.NpcChainsModel.LastOpenedNpcChainEventId;
        
        var isAllSquadsStaffed = _logic.Queries.NpcChain.AllSquadsStaffed(npcChainEventId);
        var isEventStarted = _logic.Queries.NpcChain.IsEventStarted(npcChainEventId);
        var isLocked = _logic.Queries.NpcChain.IsEventLocked(npcChainEventId);
        var isEmpty = _logic.Queries.NpcChain.AllSquadsEmpty(npcChainEventId);

        _hint.gameObject.SetActive(true);
        
        // Squads that are not all staffed show the not-ready hint before the start, and also while
        // the event is locked.
        if (!isAllSquadsStaffed && (!isEventStarted || isLocked))
        {
            _hint.text = "npcchain_screen_squads_not_ready_hint".Localize();
            _hint.color = _colorsMap.GetColor("notReady");
        }
        else if (isAllSquadsStaffed && !isEventStarted)
        {
            _hint.text = "npcchain_screen_all_squads_isready_hint".Localize();
            _hint.color = _colorsMap.GetColor("ready");
        }
        else if ((isAllSquadsStaffed && isEventStarted) || (!isAllSquadsStaffed && isEventStarted && !isEmpty))
        {
            _hint.text = "npcchain_screen_all_squads_isready_and_started_hint".Localize();
            _hint.color = _colorsMap.GetColor("started");
        }
        else if (!isAllSquadsStaffed && isEventStarted && isEmpty)
        {
            _hint.text = "npcchain_no_units".Localize();
            _hint.color = _colorsMap.GetColor("empty");
        }
    }
}
