/*
 * Static helpers that drive the squad area of NPC chain screens for the chain that was opened
 * last. UpdateSquads rebuilds the squad buttons from the model and the saved chain data, and runs
 * again after a dead hero is removed. OnRefillClicked and OnChangeClicked choose between an
 * immediate path, a recovery pack path and a paid path in real currency, using logic queries. The
 * paid paths sit behind a cost-checked dialog. Each refill also starts a tutorial stage and runs
 * the squad highlight coroutine on the chain screens that are found.
 */
using System;
using Elravan.Locale;
using evtedor;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.PreviewScreens;
using Rambo.Gui.Controllers.TroopsTemplates;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Gui
{
    public static class NpcChainSquadsHelper
    {
        public static void UpdateSquads(IDataCenter _dataCenter, ISharedLogic _logic, IGuiManager _guiManager, RectTransform _squadsContainer,
            Button _addButtonPrefab, Button _squadButtonPrefab, Action _selectCallback = null)
        {
            // With this predicate only active children are targeted for removal; inactive children
            // are kept.
            _squadsContainer.RemoveAllChildren(z => z.gameObject.activeSelf);
            var slotId = _dataCenter.NpcChainsModel.LastOpenedNpcChainEventId;
            foreach(SquadModel squad in _dataCenter.NpcChainsModel.Squads[slotId])
            {
                // Saved squad data is null when the chain has no squad dictionary or has no entry
                // for this squad id.
                var squadData = _logic.Data.self.npcChains[slotId].squads != null && _logic.Data.self.npcChains[slotId].squads.ContainsKey(squad.Id) ? _logic.Data.self.npcChains[slotId].squads[squad.Id] : null;
                // Every slot opens the troop dialog in front and initialises it for this chain.
                UnityAction showTroopConstructorDialogAction = () => _guiManager.TryGetOrCreate<NpcChainUnitsDialog>(Elravan.Gui.DisplayMode.DialogAddFront).ViewModel.Init(slotId);
                var anySquadModified = _dataCenter.NpcChainsModel.CanChangeSquads(slotId);
                // An add slot is shown when there is no saved data, or when squads may be changed
                // and this squad is empty. For example, saved data, changes allowed and an empty
                // squad give an add slot. The slot is clickable only when changes are allowed.
                if(squadData == null || anySquadModified && squad.IsEmpty())
                {
                    var emptySquadSlot = _addButtonPrefab.gameObject.InstantiateInParent<Button>(_squadsContainer, false);
                    emptySquadSlot.onClick.AddListener(showTroopConstructorDialogAction);
                    emptySquadSlot.name = "EMPTY_SQUAD_ALIAS";
                    emptySquadSlot.interactable = anySquadModified;
                }
                else
                {
                    var squadButton = _squadButtonPrefab.gameObject.InstantiateInParent<PreviewSquadElement>(_squadsContainer, false);
                    // Once the event has started, the squad button gets no click handler, so troop
                    // setup can no longer be opened from it.
                    if(!_logic.Queries.NpcChain.IsEventStarted(slotId))
                        squadButton.GetComponent<Button>().onClick.AddListener(showTroopConstructorDialogAction);
                    
                    string heroIcon = null;
                    var heroDead = false;
                    if(squadData.heroId != null)
                    {
                        // The icon and Dead are read only when the hero exists.
                        var hero = _dataCenter.HeroesModel.Heroes[(int)squadData.heroId];
                        heroIcon = hero?.Def.smallIcon;
                        if(hero != null)
                            heroDead = hero.Dead;
                    }
                    
                    // A dead hero is deleted only before the event starts, and the completion
                    // callback rebuilds the whole list.
                    if(heroDead && !_logic.Queries.NpcChain.IsEventStarted(slotId))
                        _logic.Commands.DeleteNpcChainHero(slotId, squad.Id, () => UpdateSquads(_dataCenter, _logic, _guiManager, _squadsContainer,
                            _addButtonPrefab, _squadButtonPrefab));
                    
                    string unitIcon = null;
                    var unitCount = 0;
                    if(squadData.units != null)
                    {
                        // The unit icon comes from the unit def through the provider. The count
                        // stays 0 when the squad has no units.
                        var unitDefInfoProvider = new UnitDefInfoProvider(squadData.units.defId, 0, _logic);
                        unitIcon = unitDefInfoProvider.SmallIcon;
                        unitCount = squadData.units.count;
                    }
                    // A squad counts as a spawn squad only when its unit def exists and lists
                    // spawn units.
                    bool isSpawnSquad = squadData.units != null && _dataCenter.Defs.units[squadData.units.defId] != null && _dataCenter.Defs.units[squadData.units.defId].spawnUnits != null;

                    squadButton.Init(heroIcon, unitIcon, unitCount, heroDead, isSpawnSquad, 
                        (float)_logic.Queries.GetSquadHeroRelativeHealth(squad.Id.ToString(), slotId));
                }
            }
        }
        
        static void TryHighlightSquads(IGuiManager _guiManager)
        {
            // Runs the highlight coroutine on each of the two chain screens that TryGet finds.
            _guiManager.TryGet<ScreenNpcChain>(z => z.StartCoroutine(z.HighlightSquads()));
            _guiManager.TryGet<ScreenNpcChainCellPreview>(z => z.StartCoroutine(z.HighlightSquads()));
        }
        
        public static void OnRefillClicked(IDataCenter _dataCenter, ISharedLogic _logic, IGuiManager _guiManager)
        {
            var slotId = _dataCenter.NpcChainsModel.LastOpenedNpcChainEventId;
            // A fully healthy set needs no refill, so only an information dialog is shown.
            if (_logic.Queries.AllNpcChainSquadsAreHealthy(slotId)) 
            {
                SimpleDialog dialog = _guiManager.ShowDialog<SimpleDialog>();
                dialog.InitOkDialog("npcchain_no_need_to_refill_title".Localize(), "npcchain_no_need_to_refill_descr".Localize(), "ok_button".Localize());
            } 
            else if (_logic.Queries.NpcChain.GetRecoveryPacksNumber(slotId) > 0) 
            {
                // Recovery packs are used first; the paid branch is reached only when none remain.
                _logic.Commands.RecoverNpcChainsSquads(slotId);
                _logic.Commands.StartTutorialStage(ReservedTutorId.NpcChainRecover1);
                TryHighlightSquads(_guiManager);
            } 
            else 
            {
                PlayerResources costPlayerResources = new PlayerResources();
                var realCount = _logic.Queries.NpcChain.GetReallRecoverCost(slotId);
                // The cost is built under the real resource key so the dialog can check the
                // player's balance before OK.
                costPlayerResources.SetResource("real", realCount);
                SimpleDialog dialog = _guiManager.ShowDialog<SimpleDialog>(canGoToShop: true);
                dialog.InitOkDialog("npcchain_refill_for_real_title".Localize(), "npcchain_refill_for_real_descr".Localize(), realCount.ToString().AsLocalized());
                dialog.InitCostCheck(costPlayerResources);
                dialog.OnOkCallback += () => 
                {
                    // Unlike the pack branch, which relies on the default, the paid branch passes
                    // true.
                    _logic.Commands.RecoverNpcChainsSquads(slotId, true);
                    _logic.Commands.StartTutorialStage(ReservedTutorId.NpcChainRecover1);
                    TryHighlightSquads(_guiManager);
                };
                dialog.OnCloseCallback += () => { dialog = null; };
            }
        }
        
        public static void OnChangeClicked(IDataCenter _dataCenter, ISharedLogic _logic, IGuiManager _guiManager, Action cb)
        {
            var slotId = _dataCenter.NpcChainsModel.LastOpenedNpcChainEventId;
            // When the chain is already locked, the callback runs at once with no dialog.
            if (_logic.Queries.NpcChain.IsEventLocked(slotId))
            {
                cb?.Invoke();
                return;
            }

            if (_logic.Queries.NpcChain.GetRecoveryPacksNumber(slotId) > 0) 
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>(canGoToShop:true);
                dialog.InitYesNoDialog("npcchain_change_quads_title".Localize(), "npcchain_change_quads_confirm".Localize(), "ok_button".Localize(), "cancel_button".Localize());
                dialog.OnYesCallback += () => {
                    // With packs available, a confirmation comes first. LockNpcChain then gets
                    // false, and cb runs from its completion callback.
                    _logic.Commands.LockNpcChain(slotId, false, () => cb?.Invoke());
                };
            }
            else
            {
                PlayerResources costPlayerResources = new PlayerResources();
                // The price of a change reuses the real recover cost query.
                var realCount = _logic.Queries.NpcChain.GetReallRecoverCost(slotId);
                costPlayerResources.SetResource("real", realCount);
                SimpleDialog dialog = _guiManager.ShowDialog<SimpleDialog>(canGoToShop: true);
                dialog.InitOkDialog("npcchain_change_for_real_title".Localize(), "npcchain_change_for_real_descr".Localize(), realCount.ToString().AsLocalized());
                dialog.InitCostCheck(costPlayerResources);
                dialog.OnOkCallback += () => 
                {
                    // The paid path passes true, and cb runs only after LockNpcChain completes.
                    _logic.Commands.LockNpcChain(slotId, true, () => cb?.Invoke());
                };
                dialog.OnCloseCallback += () => { dialog = null; };
            }
        }

    }
}
