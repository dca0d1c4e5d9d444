/*
 * Clan war indicator view model. It shows a countdown while the clan is at war and a localized
 * challenge prompt while an unexpired war invitation exists. It follows the current clan through
 * Logic.ClanChanged, the clan's war and invitation events, and the war's stage events. Each of
 * these leads to UpdateClanWarIndicator, which recomputes _visible, the countdown text, the
 * highlight and EndTime. A map tick set there hides the indicator when the invitation expires or
 * the war ends. GetClickAction tells the view what a click should do.
 */
using Rambo.Clan;
using Elravan.SharedLogic;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Indicators
{
    public class ClanWarIndicatorViewModel : BaseIndicatorViewModel
    {
        public enum ClickAction
        {
            OpenClanGlobalMap,
            OpenYesNoDialog,
            GoToOurCarrier,
        }
        //------------------------------------------------------------------------------------------------------------
        private bool _visible;
        private string _countdownText;
        private bool _highLight;
        private ITickEvent _clanWarUpdateTick;
        private int _weight;

        public ClanWarIndicatorViewModel(IViewModelFactory factory) : base(factory)
        {}

        public override string IconName { get { return "clanwar_icon"; } }
        /// <summary>
        /// Both the base check (tutorial or force) and this model's own _visible flag must hold.
        /// </summary>
        public override bool Visible { get { return base.Visible && _visible; } }
        public bool Highlight { get { return _highLight; } }

        public override string TimerText
        {
            get
            {
                // During an invitation the localized challenge text replaces the countdown. While
                // _countdownText is empty, the base countdown is shown.
                if (!string.IsNullOrEmpty(_countdownText))
                {
                    return _countdownText;
                }
                return base.TimerText;
            }
        }

        public ClickAction GetClickAction()
        {
            // An ongoing war takes priority over role. Without a war, only members whose role can
            // manage war get the challenge dialog, and all others go to their carrier.
            ClanMemberRole role = ClanMemberRole.Create(Logic.Data.self.clanRole);
            if (Logic.Clan.war != null)
            {
                return ClickAction.OpenClanGlobalMap;
            }
            else if (role.CanManageWar())
            {
                return ClickAction.OpenYesNoDialog;
            }
            else
            {
                return ClickAction.GoToOurCarrier;
            }
        }

        public void OnChallengeDialogYes()
        {
            Logic.ServerCommands.StartClanMatchmaking();
            // Accepting clears the highlight but leaves the indicator shown; declining hides it
            // until the next update.
            _highLight = false;
            PropertyChanged(() => Highlight);
        }

        public void OnChallengeDialogNo()
        {
            Logic.ServerCommands.StopClanMatchmaking();
            _visible = false;
            PropertyChanged(() => Visible);
        }

        public override int Weight { get { return WeightConstants.CLAN_WAR; } }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            if (Logic.Clan != null)
            {
                ClanChanged(Logic.Clan);
            }

            Logic.ClanChanged += ClanChanged;
            UpdateClanWarIndicator();
        }

        void ClanChanged(lanvetor.rambo.clanData.ClanData clanData)
        {
            if (clanData == null)
            {
                UpdateClanWarIndicator();
                return;
            }
            
            // Removing before adding keeps a single subscription when the same clan object is
            // passed more than once, such as from OnContainerSet and then from a ClanChanged
            // event.
            clanData.warChanged -= OnClanWarChanged;
            clanData.warChanged += OnClanWarChanged;

            clanData.warInvitationChanged -= ClanDataOnWarInvitationChanged;
            clanData.warInvitationChanged += ClanDataOnWarInvitationChanged;

            // Runs the war handler at once, so the indicator reflects the clan's current war
            // without waiting for an event.
            OnClanWarChanged(clanData.war);
        }

        void ClanDataOnWarInvitationChanged(lanvetor.rambo.clanData.ClanWarInvitation clanWarInvitation)
        {
            UpdateClanWarIndicator();
        }

        void OnClanWarChanged(ClanWarData war)
        {
            // The handler reads Logic.Clan.war rather than its argument, and uses the same
            // remove-then-add pattern on the stage event.
            if (Logic.Clan.war != null)
            {
                Logic.Clan.war.stageChanged -= OnWarStageChanged;
                Logic.Clan.war.stageChanged += OnWarStageChanged;
            }
            UpdateClanWarIndicator();
        }

        void OnWarStageChanged(ClanWarStage stage)
        {
            if (Logic.Clan.war != null)
            {
                UpdateClanWarIndicator();
            }
        }
        
        protected override void OnDispose()
        {
            // Stops the pending hide tick, then detaches from whichever clan and war are current
            // at this point.
            DisposeTick(ref _clanWarUpdateTick);

            if (Logic.Clan != null)
            {
                Logic.Clan.warChanged -= OnClanWarChanged;
                Logic.Clan.warInvitationChanged -= ClanDataOnWarInvitationChanged;
            }
            Logic.ClanChanged -= ClanChanged;

            if (Logic.Clan != null && Logic.Clan.war != null)
            {
                Logic.Clan.war.stageChanged -= OnWarStageChanged;
            }

            base.OnDispose();
        }

        void UpdateClanWarIndicator()
        {
            bool mapPrimary = DataCenter.MapModel.IsPrimaryOwnedMap();
            bool clanWarActive = Logic.Clan != null && Logic.Clan.war != null;
            // An invitation counts only while the current time is before its expireTime.
            bool clanWarInvitation = Logic.Clan != null && Logic.Clan.warInvitation != null && Logic.TimeProvider.GetTime() < Logic.Clan.warInvitation.expireTime;

            // Off the primary owned map, only global map states can show the indicator.
            if (!mapPrimary && !GameStateTools.IsGlobalMap(GameStateManager.GameState))
            {
                _visible = false;
                PropertyChanged(() => Visible);
                return;
            }

            if (!clanWarActive && !clanWarInvitation)
            {
                _visible = false;
                PropertyChanged(() => Visible);
                return;
            }

            _visible = true;
            // The previous hide tick is dropped, so only one scheduled hide is pending at a time.
            DisposeTick(ref _clanWarUpdateTick);

            if (clanWarInvitation)
            {
                var clanRole = ClanMemberRole.Create(Logic.Data.self.clanRole);
                _clanWarUpdateTick = Logic.MapTicks.AddAt(Logic.Clan.warInvitation.expireTime, () =>  
                {
                    _visible = false;
                    PropertyChanged(() => Visible);
                });
                _countdownText = "clan_war_challenge".Localize();
                _highLight = true;
                // This overrides the true set above: an invitation is shown only to members whose
                // role can manage war.
                _visible = clanRole.CanManageWar();

                // -1 stops the base ticks, so TimerText comes only from _countdownText.
                EndTime = -1;
                PropertyChanged(() => Highlight);
                PropertyChanged(() => TimerText);
                PropertyChanged(() => Visible);
                return;
            }
            else if (clanWarActive)
            {
                _visible = true;
                // During a war, EndTime drives the base countdown. _countdownText is cleared so
                // TimerText falls back to it, and the hide tick fires at the same end time.
                EndTime = Logic.Clan.war.GetWarEndTime(Logic.Defs.clanWar);
                _countdownText = null;
                _clanWarUpdateTick = Logic.MapTicks.AddAt(EndTime, () => 
                {
                    _visible = false;
                    PropertyChanged(() => Visible);
                });
                PropertyChanged(() => TimerText);
            }
            PropertyChanged(() => Visible);
        }
    }
}
