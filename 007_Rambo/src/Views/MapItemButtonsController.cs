/*
 * Builds the context menu buttons for a selected map item, refreshes their labels and handles
 * their clicks. Create picks one of three nested controllers. In carrier state, clan clubs get a
 * research-aware clan controller and other items a plain clan controller; otherwise a player-base
 * controller is used. Create then wires in the model, GUI manager and menu manager. Owners fill a
 * button dictionary through AddMenuButtons, which each subclass extends after calling its base,
 * and later call UpdateSpeedUpCost. Clan controllers offer three time-step speedups that may be
 * free, and they rebuild the whole menu when the required buttons change. The player-base
 * controller offers a paid speedup, an ad speedup and abort.
 */
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Models.ClanBase;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using System;
using System.Collections.Generic;
using Rambo.Ads;
using Rambo.Extension;
using Rambo.Gui.Data;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using Elravan.Locale;
using UnityEngine.Events;

namespace Rambo.Views
{
    public abstract class MapItemButtonsController : IDisposable
    {
        protected IMapItemModel _model;
        IGuiManager _guiManager;
        LocationMapItemMenuManager _menuManager;

        protected abstract bool IsPrimaryMap { get; }
        protected abstract void UpdateSpeedupCost(ITickingStateInfo tickInfo);
        protected abstract void OnUpgradeClicked();

        /// <summary>
        /// Private constructor: only nested controllers can derive, so instances come only from
        /// Create.
        /// </summary>
        MapItemButtonsController()
        {
        }
        
        /// <summary>
        /// Fields are assigned after the subclass is constructed, so subclass constructors can't
        /// rely on _model, _guiManager or _menuManager. For player-base items, the ad speedup span
        /// is computed from the model's current state duration.
        /// </summary>
        public static MapItemButtonsController Create(GameState state, IMapItemModel model, IDataCenter dataCenter, IGuiManager guiManager, LocationMapItemMenuManager menuManager)
        {
            MapItemButtonsController m = null;

            if (state.IsCarrier())
            {
                if (model is ClanClubModel)
                {
                    m = new ClanClubButtonsController(dataCenter.Defs.commonVariables.speedupValues, dataCenter.PlayerModel, dataCenter);
                }
                else
                {
                    m = new ClanMapItemButtonsController(dataCenter.Defs.commonVariables.speedupValues, dataCenter.PlayerModel, dataCenter);
                }
            }
            else
            {
                var durationTime = model.GetDurationStateTime();
                var reducedTime = dataCenter.Queries.GetTimespanOfAdSpeedup(durationTime);
                m = new PlayerBaseMapItemButtonsController(dataCenter.MapModel.IsPrimaryOwnedMap(), reducedTime);
            }

            m._model = model;
            m._guiManager = guiManager;
            m._menuManager = menuManager;

            return m;
        }

        /// <summary>
        /// Only idle items get Info and upgrade buttons, and upgrade appears only for an upgradable
        /// item on the primary map; the discount variant replaces the plain one.
        /// </summary>
        public virtual void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            if (_model.State.IsIdle())
            {
                buttons.Add(CanvasButtonType.Info, OnInfoViewed);
                if (_model.IsUpgradable && IsPrimaryMap)
                {
                    if (_model.IsUpgradeDiscountAvailable)
                    {
                        buttons.Add(CanvasButtonType.UpgradeDiscount, OnUpgradeClicked);
                    }
                    else
                    {
                        buttons.Add(CanvasButtonType.Upgrade, OnUpgradeClicked);
                    }
                }
            }
        }

        private class ClanClubButtonsController : ClanMapItemButtonsController
        {
            /// <summary>
            /// True while the menu shows perk speedup buttons instead of the normal menu;
            /// AddMenuButtons resets it.
            /// </summary>
            bool _isInSpeedupResearchMode;

            public ClanClubButtonsController(double[] speedupValues, PlayerModel playerModel, IDataCenter dataCenter)
                : base(speedupValues, playerModel, dataCenter)
            {
            }

            /// <summary>
            /// Rebuilding the menu leaves research speedup mode. Upgrade buttons are dropped during
            /// research, Research is offered unless the item is building or upgrading, and SpeedUp
            /// opens the perk speedup menu.
            /// </summary>
            public override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
            {
                _isInSpeedupResearchMode = false;
                base.AddMenuButtons(buttons);

                bool isInResearchState = (_model as ClanClubModel).IsInResearchState;
                if (isInResearchState)
                {
                    buttons.Remove(CanvasButtonType.Upgrade);
                    buttons.Remove(CanvasButtonType.UpgradeDiscount);
                }

                if (!_model.State.IsBuilding() && !_model.State.IsUpgrading())
                {
                    buttons.Add(CanvasButtonType.Research, OnResearchClicked);
                }

                if (isInResearchState)
                {
                    buttons.Add(CanvasButtonType.SpeedUp, OnSpeedUpResearchClicked);
                }
            }

            /// <summary>
            /// During research the values come from the clan manager's perk speedups, and their
            /// completion flag is discarded; otherwise the base time-step rules apply.
            /// </summary>
            protected override void GetSpeedUpValues(ITickingStateInfo tickInfo, int index, out long speedupValue, out int cost, out bool finish, out bool enabled)
            {
                bool perkCompleted = false;
                bool isInResearchState = (_model as ClanClubModel).IsInResearchState;

                if (isInResearchState)
                {
                    _dataCenter.ClanManager.GetPerkSpeedUpValues(index, out speedupValue, out cost, out perkCompleted, out finish, out enabled);
                }
                else
                {
                    base.GetSpeedUpValues(tickInfo, index, out speedupValue, out cost, out finish, out enabled);
                }
            }

            /// <summary>
            /// While research runs, the normal refresh happens only in research speedup mode. A
            /// rebuild inside the base calls AddMenuButtons, which clears the mode. If research is
            /// still running, the perk speedup menu is then reopened, so the rebuild doesn't leave
            /// the player in the normal menu.
            /// </summary>
            protected override void UpdateSpeedupCost(ITickingStateInfo tickInfo)
            {
                bool isInResearchState = (_model as ClanClubModel).IsInResearchState;
                if (_isInSpeedupResearchMode || !isInResearchState)
                {
                    bool wasInSpeedupResearchMode = _isInSpeedupResearchMode;
                    base.UpdateSpeedupCost(tickInfo);
                    if (wasInSpeedupResearchMode && !_isInSpeedupResearchMode && isInResearchState)
                    {
                        OnSpeedUpResearchClicked();
                    }
                }
            }

            void OnResearchClicked()
            {
                _guiManager.ShowDialog<LaboratoryWindow>().Init();
            }

            /// <summary>
            /// Replaces the whole menu with perk speedup buttons and fills their labels right away.
            /// </summary>
            void OnSpeedUpResearchClicked()
            {
                _isInSpeedupResearchMode = true;
                _menuManager.InitButtons(GetSpeedUpButtons());
                UpdateSpeedupCost(_model.TickingStateInfo);
            }

            private Dictionary<CanvasButtonType, UnityAction> GetSpeedUpButtons()
            {
                var result = new Dictionary<CanvasButtonType, UnityAction>();
                for (var i = 0; i < _speedUpByTimeButtons.Length; ++i)
                {
                    long speedupValue;
                    int cost;
                    bool finish;
                    bool enabled;
                    bool perkCompleted;

                    _dataCenter.ClanManager.GetPerkSpeedUpValues(i, out speedupValue, out cost, out perkCompleted, out finish, out enabled);

                    if (enabled)
                    {
                        // A per-iteration copy is needed because all closures share the for-loop
                        // variable, which would be 3 by the time any button is clicked.
                        int idx = i;
                        // A finishing slot always uses the plain button type, while other slots
                        // may use the free variant.
                        result.Add(finish ? _speedUpByTimeButtons[i] : GetSpeedUpButtonType(i), () => OnSpeedUpClicked(idx));
                    }
                }

                return result;
            }

            void OnSpeedUpClicked(int speedUpIdx)
            {
                _dataCenter.ClanManager.SpeedupPerk(speedUpIdx, null);
            }
        }

        private class ClanMapItemButtonsController : MapItemButtonsController
        {
            /// <summary>
            /// Configured step durations, indexed by button slot; UpdateSpeedupCost reads indexes 0
            /// to 2, so at least three entries are needed.
            /// </summary>
            private readonly double[] _speedupValues;

            /// <summary>
            /// Slot i in both arrays matches step i of _speedupValues; the free array is used when
            /// a free speedup is available for that slot.
            /// </summary>
            protected readonly CanvasButtonType[] _speedUpByTimeButtons = new[] { CanvasButtonType.SpeedUpByTime1, CanvasButtonType.SpeedUpByTime2, CanvasButtonType.SpeedUpByTime3 };
            protected readonly CanvasButtonType[] _speedUpByTimeFreeButtons = new[] { CanvasButtonType.SpeedUpByTimeFree1, CanvasButtonType.SpeedUpByTimeFree2, CanvasButtonType.SpeedUpByTimeFree3 };

            protected readonly PlayerModel _playerModel;
            protected readonly IDataCenter _dataCenter;

            public ClanMapItemButtonsController(double[] speedupValues, PlayerModel playerModel, IDataCenter dataCenter)
            {
                _speedupValues = speedupValues;
                _playerModel = playerModel;
                _dataCenter = dataCenter;
            }

            /// <summary>
            /// Clan items always count as being on the primary map, so their upgrade buttons can
            /// appear.
            /// </summary>
            protected override bool IsPrimaryMap => true;

            /// <summary>
            /// Non-idle items with ticking state get one button per step shorter than the remaining
            /// time. Then one finishing button covers exactly the remaining time, and the loop
            /// stops. With steps 60, 300 and 900 and 400 left, there are buttons for 60 and 300
            /// plus a finish for 400; with 50 left, only slot 0 appears, finishing 50. A step equal
            /// to the remaining time becomes the finish.
            /// </summary>
            public override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
            {
                base.AddMenuButtons(buttons);

                if (_model.State.IsIdle())
                {
                    return;
                }

                var tickInfo = _model.TickingStateInfo;
                if (tickInfo == null)
                {
                    return;
                }

                var timeLeft = tickInfo.GetRemainingTime();
                for (var i = 0; i < _speedUpByTimeButtons.Length; ++i)
                {
                    var speedupValue = _speedupValues[i];
                    
                    if (timeLeft > speedupValue)
                    {
                        // timeLeft is captured when the menu is built; OnSpeedUpByTimeClicked
                        // reads the remaining time again.
                        buttons.Add(GetSpeedUpButtonType(i), () => OnSpeedUpByTimeClicked((long)speedupValue, tickInfo));
                    }
                    else
                    {
                        buttons.Add(_speedUpByTimeButtons[i], () => OnSpeedUpByTimeClicked(timeLeft, tickInfo));
                        break;
                    }
                }
            }
            /// <summary>
            /// Throws for an index beyond the three slots; returns the free variant when the clan
            /// manager reports a free speedup for that slot.
            /// </summary>
            protected CanvasButtonType GetSpeedUpButtonType(int idx)
            {
                if (idx >= _speedUpByTimeButtons.Length)
                {
                    throw new Exception("idx exceeds max value");
                }

                if (_dataCenter.ClanManager.IsFreeSpeedUpAvailable(idx))
                {
                    return _speedUpByTimeFreeButtons[idx];
                }

                return _speedUpByTimeButtons[idx];
            }

            /// <summary>
            /// Returns true when the button type this slot now needs is missing from the menu, for
            /// example after it became free or a finish, so the caller rebuilds the menu.
            /// </summary>
            private bool UpdateSpeedupButton(int index, long speedupValue, int cost, bool finish)
            {
                bool recreateUi = false;

                CanvasButtonType canvasButtonType = _speedUpByTimeButtons[index];

                bool isfreeButton = false;
                int freeSpeedUpCount = _dataCenter.ClanManager.FreeSpeedUpCount(index);
                
                // A free speedup applies only to a full, unclipped step and never to a finish.
                if (!finish && _speedupValues[index] == speedupValue && _dataCenter.ClanManager.IsFreeSpeedUpAvailable(index))
                {
                    canvasButtonType = _speedUpByTimeFreeButtons[index];
                    isfreeButton = true;
                }

                if (!_menuManager.HasButton(canvasButtonType))
                {
                    recreateUi = true;
                }

                // Free buttons show the remaining free count instead of a cost, and finish buttons
                // show the finish label instead of a duration.
                _menuManager.SetExtraButtonInfo(canvasButtonType, isfreeButton ? Elravan.Locale.LocalizedStringExtensions.Localize("free_speedup_button_label", freeSpeedUpCount) : cost.ToString(),
                                                isfreeButton);
                _menuManager.SetButtonValue(canvasButtonType, finish ? Elravan.Locale.LocalizedStringExtensions.Localize("speedup_building_finish") : Converter.MsToFormatedString(speedupValue));
                
                return recreateUi;
            }

            protected virtual void GetSpeedUpValues(ITickingStateInfo tickInfo, int index, out long speedupValue, out int cost, out bool finish, out bool enabled)
            {
                long timeLeft = tickInfo.GetRemainingTime();
                speedupValue = (long)_speedupValues[index];
                enabled = true;
                finish = false;
                // Only the smallest step that is not smaller than the remaining time becomes a finish
                // for the exact time left; larger steps are disabled. With steps 5, 30, 60 and 20
                // left: step 30 finishes at 20, step 60 is off.
                if (speedupValue >= timeLeft)
                {
                    // -1 marks the first slot, which always becomes a finish once it covers the
                    // remaining time.
                    long prevTime = -1;
                    if ((index - 1) >= 0)
                    {
                        prevTime = (long)_speedupValues[index - 1];
                    }

                    if (prevTime == -1 || prevTime < timeLeft)
                    {
                        speedupValue = timeLeft;
                        finish = true;
                    }
                    else
                    {
                        enabled = false;
                    }
                }
                
                // The cost is the "real" resource price for the possibly clipped duration.
                cost = tickInfo.GetSpeedUpCostByTime(speedupValue)["real"];
            }

            /// <summary>
            /// Refreshes each enabled slot and counts them. If the count differs from the buttons
            /// shown, or a slot's button type is missing, the menu is rebuilt through
            /// AddMenuButtons. This method then runs again to fill the new labels, recursing
            /// further only if the rebuilt menu still disagrees.
            /// </summary>
            protected override void UpdateSpeedupCost(ITickingStateInfo tickInfo)
            {
                if (_menuManager == null)
                {
                    return;
                }

                bool recreateUi = false;

                int buttonsCnt = 0;
                for (var i = 0; i < _speedUpByTimeButtons.Length; ++i)
                {
                    long speedupValue;
                    int cost;
                    bool finish;
                    bool enabled;
                    GetSpeedUpValues(tickInfo, i, out speedupValue, out cost, out finish, out enabled);

                    if (enabled)
                    {
                        if (UpdateSpeedupButton(i, speedupValue, cost, finish))
                        {
                            recreateUi = true;
                        }

                        buttonsCnt++;
                    }
                }

                if (_menuManager.ButtonsCount() != buttonsCnt || recreateUi)
                {
                    var buttons = new Dictionary<CanvasButtonType, UnityAction>();
                    AddMenuButtons(buttons);
                    _menuManager.InitButtons(buttons);
                    UpdateSpeedupCost(tickInfo);
                }
            }

            protected override void OnUpgradeClicked()
            {
                _guiManager.ShowDialog<Gui.Controllers.Clans.ClanUpgradeDialog>().Init(_model);
            }

            /// <summary>
            /// The remaining time is read again. If it has dropped below the chosen step, the
            /// speedup is clipped to it and goes straight to the paid dialog. Otherwise, a step
            /// with a free speedup available asks for confirmation and spends it for free; anything
            /// else shows the paid dialog with the "real" cost and the player's current amount.
            /// </summary>
            private void OnSpeedUpByTimeClicked(long speedupTime, ITickingStateInfo tickInfo)
            {
                long speedUpTimeValue = speedupTime;

                long timeLeft = tickInfo.GetRemainingTime();
                if (timeLeft < speedupTime)
                {
                    speedUpTimeValue = timeLeft;
                }
                else
                {
                    bool isFreeButton = false;

                    for (int i = 0; i < _speedupValues.Length; i++)
                    {
                        // This is an exact comparison of the long duration with the configured
                        // double value.
                        if (speedupTime == _speedupValues[i])
                        {
                            if (_dataCenter.ClanManager.IsFreeSpeedUpAvailable(i))
                            {
                                isFreeButton = true;
                                break;
                            }
                        }
                    }

                    if (isFreeButton)
                    {
                        var dialog = _guiManager.ShowDialog<SimpleDialog>(clearSelection: false);
                        dialog.InitYesNoDialog(Elravan.Locale.LocalizedStringExtensions.Localize("speedup_dialog_title"), Elravan.Locale.LocalizedStringExtensions.Localize("free_speedup_dialog_text", Converter.MsToFormatedString(speedUpTimeValue)),
                                               Elravan.Locale.LocalizedStringExtensions.Localize("yes_button"), Elravan.Locale.LocalizedStringExtensions.Localize("no_button"));
                        dialog.OnYesCallback += () =>
                        {
                            _model.SpeedUpClanMapItem(speedUpTimeValue, true/*isFree*/);
                        };
                        
                        return;
                    }
                }

                var speedupCost = tickInfo.GetSpeedUpCostByTime(speedUpTimeValue);
                var strategy = new SpeedupDialogParameters(
                    Elravan.Locale.LocalizedStringExtensions.Localize("speedup_dialog_title"), Elravan.Locale.LocalizedStringExtensions.Localize("speedup_dialog_part_desc", Converter.MsToFormatedString(speedUpTimeValue), speedupCost["real"], _playerModel.GetResource("real")), speedupCost, () => _model.SpeedUpClanMapItem(speedUpTimeValue, false/*isFree*/));

                SpeedupDialog.Show(_guiManager, strategy);
            }
        }

        private class PlayerBaseMapItemButtonsController : MapItemButtonsController
        {
            private readonly bool _isPrimaryMap;
            
            /// <summary>
            /// The ad speedup span, with its fractional part dropped by the int cast, is used only
            /// in the tooltip.
            /// </summary>
            private readonly int _adSpeedupSpan;

            public PlayerBaseMapItemButtonsController(bool isPrimaryMap, double adSpeedupSpan)
            {
                _isPrimaryMap = isPrimaryMap;
                _adSpeedupSpan = (int) adSpeedupSpan;
            }

            protected override void OnUpgradeClicked()
            {
                _guiManager.ShowDialog<Gui.Controllers.Upgrade.UpgradeDialog>().Init(_model);
            }

            protected override bool IsPrimaryMap => _isPrimaryMap;

            /// <summary>
            /// Active items that are not expired get Abort and SpeedUp; the ad speedup is added
            /// only while building or upgrading.
            /// </summary>
            public override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
            {
                base.AddMenuButtons(buttons);
                if (!_model.State.IsIdle() && !_model.State.IsExpired())
                {
                    buttons.Add(CanvasButtonType.Abort, OnAborted);
                    buttons.Add(CanvasButtonType.SpeedUp, OnSpeedUpClicked);
                    if (_model.State.IsBuilding() || _model.State.IsUpgrading())
                    {
                        buttons.Add(CanvasButtonType.SpeedUpAd, OnAdSpeedUpClicked);
                    }
                }
            }

            protected override void UpdateSpeedupCost(ITickingStateInfo tickInfo)
            {
                if (_menuManager == null)
                {
                    return;
                }

                var cost = tickInfo.GetSpeedUpCost();

                // The same "real" cost is shown on both the normal and the discount speedup
                // buttons.
                string speedUpCost = cost.GetResource("real").ToString();
                _menuManager.SetExtraButtonInfo(CanvasButtonType.SpeedUp, speedUpCost);
                _menuManager.SetExtraButtonInfo(CanvasButtonType.SpeedUpDiscount, speedUpCost);
                _menuManager.SetExtraButtonInfo(CanvasButtonType.SpeedUpAd, Elravan.Locale.LocalizedStringExtensions.Localize("ad_building_speedup_tooltip", Converter.MsToFormatedString(_adSpeedupSpan)), true);
            }

            void OnAborted()
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>();
                // The yes button is labelled cancel and the no button stop, so the abort is wired
                // to the no callback.
                dialog.InitYesNoDialog(Elravan.Locale.LocalizedStringExtensions.Localize(_model.TickingStateInfo.AbortLocaleKeys.Title),
                    Elravan.Locale.LocalizedStringExtensions.Localize(_model.TickingStateInfo.AbortLocaleKeys.Text, Elravan.Locale.LocalizedStringExtensions.Localize(_model.MapItemDef.name)),
                    Elravan.Locale.LocalizedStringExtensions.Localize("cancel_button"), Elravan.Locale.LocalizedStringExtensions.Localize("stop_button"));
                dialog.OnNoCallback += OnAbortConfirmed;
            }

            void OnSpeedUpClicked()
            {
                if (_model.TickingStateInfo == null)
                {
                    return;
                }

                var cost = _model.TickingStateInfo.GetSpeedUpCost();
                DialogLocaleKeys locale = _model.TickingStateInfo.SpeedUpLocaleKeys;
                var strategy = new SpeedupDialogParameters(locale.Title, locale.Text, locale.ObjectName, cost, () => _model.SpeedUp());
                SpeedupDialog.Show(_guiManager, strategy);
            }

            void OnAdSpeedUpClicked()
            {
                SpeedupRewardAdWrapper.StartWatch(_model.ItemId);
            }

            void OnAbortConfirmed()
            {
                _model.Abort();
            }
        }

        /// <summary>
        /// Items without ticking state have nothing to price and are skipped.
        /// </summary>
        public void UpdateSpeedUpCost()
        {
            var tickInfo = _model.TickingStateInfo;
            if (tickInfo != null)
            {
                UpdateSpeedupCost(tickInfo);
            }
        }

        protected void OnInfoViewed()
        {
            _guiManager.ShowDialog<InfoDialog>().Init(_model);
        }

        /// <summary>
        /// The controller must not be used afterwards, because most methods dereference _model.
        /// </summary>
        public void Dispose()
        {
            _model = null;
            _guiManager = null;
        }
    }
}
