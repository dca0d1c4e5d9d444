/*
 * Computes the state of one NPC base row from the headhunting model, keyed by the base id set
 * through BaseId. Nearly all properties are read-through getters, so the view refreshes only when
 * this model raises PropertyChanged for them. That happens on the per-second timer, on changes to
 * the clan's headhunting bases, or after a server refresh. UpdateTimer drives the countdown and
 * asks the server for fresh headhunting data once the searching phase has ended. Click handlers
 * validate state and report failures by storing a localized message and raising ShowShowAlert.
 */
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using System;
using lanvetor;
using Rambo.Clan;
using lanvetor.rambo.gameData;
using Elravan.Locale;
using Rambo.Models;
using Rambo.Models.Headhunting;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
    public class ClanHhNpcItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Identifies this row's base in every model query; set through BaseId.
        /// </summary>
        private string _baseId;
        /// <summary>
        /// Last alert text, exposed only through ShowShowAlert.
        /// </summary>
        private LocalizedString _alertMessage;
        /// <summary>
        /// Handle for the periodic timer. It is null once removed, so repeated RemoveTickEvent
        /// calls do nothing.
        /// </summary>
        private ITickEvent _tickEvent;

        public ClanHhNpcItemViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public ClanHHResetEnemyScenarioVM CreateResetScearioVM
        {
            get
            {
                // Each read creates a new child view model, so each scenario start gets its own.
                var vm = CreateChildViewModel<ClanHHResetEnemyScenarioVM>();
                vm.EnemyBaseId = _baseId;
                return vm;
            }
        }

        public ClanHHResetEnemySpeedUpScenarioVM CreateSpeedUpScearioVM
        {
            get
            {
                var vm = CreateChildViewModel<ClanHHResetEnemySpeedUpScenarioVM>();
                vm.EnemyBaseId = _baseId;
                return vm;
            }
        }

        private void HeadhuntingBasesItemChanged(string baseId, ClanHeadhuntingBaseData data)
        {
            // Events for other bases are ignored, and for this base only the two state flags are
            // refreshed.
            if (_baseId != baseId) return;
            PropertyChanged(() => AttackState);
            PropertyChanged(() => ResetState);
        }

        /// <summary>
        /// Ticks every 1000 ms to count down the reset timer, from a second after BaseId's setter
        /// ran the first update; the bases subscription exists only while the clan has headhunting.
        /// </summary>
        public override void OnContainerSet()
        {
            base.OnContainerSet();

            _tickEvent = Use<ITickingService>().Local.AddPeriodical(1000, false, UpdateTimer);

            if (Logic.Clan.HasHeadhunting())
            {
                Logic.Clan.headhunting.bases.ItemChanged += HeadhuntingBasesItemChanged;
            }
        }

        protected override void OnDispose()
        {
            RemoveTickEvent();

            if (Logic.Clan.HasHeadhunting())
            {
                Logic.Clan.headhunting.bases.ItemChanged -= HeadhuntingBasesItemChanged;
            }

            base.OnDispose();
        }

        private void RemoveTickEvent()
        {
            if (_tickEvent != null)
            {
                Use<ITickingService>().Local.Remove(_tickEvent);
                _tickEvent = null;
            }
        }

        public string BaseId
        {
            get { return _baseId; }
            set
            {
                _baseId = value;
                UpdateTimer();
            }
        }

        public bool AttackState
        {
            // True when the base can be attacked now or is already in battle; the view uses it to
            // show the attack block.
            get { return DataCenter.HeadhuntingModel.IsMapAvailableForActions(_baseId) || DataCenter.HeadhuntingModel.IsMapInBattle(_baseId); }
        }

        public bool ResetState
        {
            // The reset-state block shows while the base can be sped up, which is also the only
            // state in which UpdateTimer counts down.
            get { return DataCenter.HeadhuntingModel.IsMapAvailableForSpeedup(_baseId); }
        }

        public string PlayerName
        {
            get { return DataCenter.HeadhuntingModel.GetPlayerNameByMapId(_baseId); }
        }

        public int League
        {
            get { return DataCenter.HeadhuntingModel.GetMapLeagueByIndex(_baseId); }
        }

        public int Division
        {
            get { return DataCenter.HeadhuntingModel.GetMapDivisionByIndex(_baseId); }
        }

        public int Level
        {
            get { return DataCenter.HeadhuntingModel.GetMapLevelByIndex(_baseId); }
        }

        public int Points
        {
            get { return DataCenter.HeadhuntingModel.GetMapPointsByIndex(_baseId); }
        }

        public int ResetValue
        {
            get { return DataCenter.HeadhuntingModel.GetResetBaseCost(); }
        }

        public int SpeedupValue
        {
            get { return DataCenter.HeadhuntingModel.GetCurrentSpeedupValue(_baseId); }
        }

        public long ResetTimer
        {
            get { return DataCenter.HeadhuntingModel.GetCurrentResetTime(_baseId); }
        }

        public bool ShowResetButton
        {
            get 
            {
                bool access = false;
                ClanMember role = null;
                // The reset button needs three things: the current user found among the clan
                // members, a role that can edit carrier items, and participation in the event. A
                // missing clan or member yields false.
                if (Logic.Clan != null && Logic.Clan.members.TryGetValue(Logic.Data.self.userId, out role))
                {
                    access = Rambo.Clan.ClanMemberRole.Create(role).CanEditCarrierItems();
                }
                return access && DataCenter.HeadhuntingModel.IsUserParticipateInEvent(); 
            }
        }

        public bool AttackAvailable
        {
            // Attack counts as available when attacks remain or when more can be bought.
            get { return DataCenter.HeadhuntingModel.AttacksCount() > 0 || DataCenter.HeadhuntingModel.CanByAttacks(); }
        }

        public bool SpeedupAvailable
        {
            get { return DataCenter.HeadhuntingModel.IsUserParticipateInEvent(); }
        }

        public bool ResetAvailable
        {
            get { return Logic.Clan.map != null && DataCenter.HeadhuntingModel.IsBeseResetAvailable(); }
        }

        public void UpdateTimer()
        {
            // Once headhunting is inactive for the clan, the timer is removed, and nothing here
            // adds it again.
            if (!DataCenter.HeadhuntingModel.IsActive(Logic.Clan))
            {
                RemoveTickEvent();
                return;
            }

            if (ResetState)
            {
                double t = Logic.TimeProvider.GetTime();
                double end = DataCenter.HeadhuntingModel.GetMapSearchingEndTimeByIndex(_baseId);
                // Once the searching end time is reached, no countdown is raised; the server is
                // asked for fresh data, and cbk refreshes the flags. Ticks keep running, so the
                // request repeats each second while the base stays in the speedup state.
                if (t >= end)
                {
                    Logic.ServerCommands.UpdateClanHeadhunting(cbk);
                    return;
                }

                // Countdown refresh: the remaining time and speedup cost are re-read, along with
                // both state flags in case the base moved to another phase.
                PropertyChanged(() => ResetTimer);
                PropertyChanged(() => SpeedupValue);
                PropertyChanged(() => AttackState);
                PropertyChanged(() => ResetState);
            }
        }

        public void OnAttackBtnClick()
        {
            // A base that is not actionable gets the already-in-battle alert. With no attacks left
            // and none buyable, the alert depends on whether a workshop exists on the player's
            // map.
            if (DataCenter.HeadhuntingModel.IsMapAvailableForActions(_baseId))
            {
                if (DataCenter.HeadhuntingModel.AttacksCount() == 0 && DataCenter.HeadhuntingModel.BuyableAttacksCount() == 0)
                {
                    if (!DataCenter.MapModel.IsMapItemExist<WorkshopModel>())
                    {
                        _alertMessage = "clan_hh_build_black_market".Localize();
                    }
                    else
                    {
                        _alertMessage = "clan_hh_no_buyable_attacks".Localize();
                    }
                    PropertyChanged(() => ShowShowAlert);
                }
                else
                {
                    DataCenter.HeadhuntingModel.GotoBattlePreview(_baseId);
                }
            }
            else
            {
                _alertMessage = "clan_hh_base_already_in_battle".Localize();
                PropertyChanged(() => ShowShowAlert);
            }
        }

        public bool OnResetBtnClick()
        {
            // Checks run in order and stop at the first failure: no clan map, reset not available,
            // base not actionable. Only a true result lets the view start the reset scenario.
            if (Logic.Clan.map == null)
            {
                _alertMessage = "clan_hh_bese_not_builded".Localize();
                PropertyChanged(() => ShowShowAlert);
                return false;
            }

            if (!DataCenter.HeadhuntingModel.IsBeseResetAvailable())
            {
                _alertMessage = "clan_hh_base_not_available_to_reset".Localize();
                PropertyChanged(() => ShowShowAlert);
                return false;
            }

            if (!DataCenter.HeadhuntingModel.IsMapAvailableForActions(_baseId))
            {
                _alertMessage = "clan_hh_base_state_not_valid".Localize();
                PropertyChanged(() => ShowShowAlert);
                return false;
            }

            return true;
        }

        public bool OnSpeedupBtnClick()
        {
            if (!DataCenter.HeadhuntingModel.IsMapAvailableForSpeedup(_baseId))
            {
                _alertMessage = "clan_hh_base_state_not_valid".Localize();
                PropertyChanged(() => ShowShowAlert);
            }
            return true;
        }

        public LocalizedString ShowShowAlert
        {
            get { return _alertMessage; }
        }

        private void cbk()
        {
            // The server callback can arrive after the row is disposed; in that case it returns
            // without raising changes.
            if (IsDisposed)
            {
                return;
            }
            
            PropertyChanged(() => AttackState);
            PropertyChanged(() => ResetState);    
        }
    }
}
