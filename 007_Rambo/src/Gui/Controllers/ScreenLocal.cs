/*
 * Controls the home base screen. It keeps the badge counters for achievements, market, heroes and
 * clan chat current, shows the player's tournament place, and opens the dialogs and screens behind
 * its buttons. Init must run after the injected services are set: it reads the initial values and
 * subscribes to model events. OnDispose removes those subscriptions, skipping them when the data
 * center or logic was never set. The tournament place comes from an asynchronous top refresh, or
 * from the player's stored result once the season has ended. Market badges go through a
 * MarketManager that is created on first use.
 */
using System;
using Elravan.Auth;
using Elravan.Common;
using Rambo.Chat;
using Rambo.Common;
using Rambo.Data;
using Rambo.Extension;
using Rambo.Gui.Controllers.Chat;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Data.Heroes;
using Rambo.Initialization;
using Rambo.Models;
using Rambo.Network;
using Rambo.Services.ModelServices.Events;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Views.Common;
using Object = UnityEngine.Object;
using Type = System.Type;
using lanvetor;
using lanvetor.rambo;
using Elravan.SharedLogic;
using Elravan.Locale;
using Rambo.Server;
using UnityEngine;
using UnityEngine.UI;
namespace Rambo.Gui.Controllers
{
    [Resource("Gui/ScreenLocal")]
    public class ScreenLocal : GuiController
    {
        [SerializeField] private TrainSquadsMenu _trainSquadsMenu;
        [SerializeField] private StretchCounter _achievementCounter;
        [SerializeField] private StretchCounter _marketCounter;
        [SerializeField] private Button _heroesButton;
        [SerializeField] private StretchCounter _heroesCounter;
        [SerializeField] private FreeDailyPanel _freeDailyPanel;
        [SerializeField] private StretchCounter _chatCounter;
        [SerializeField] private GameObject _saleTag;
        [SerializeField] private ScreenLocalTopButton _topButton;
        /// <summary>
        /// Holds the pending tournament top request so it can be cancelled on re-init or disposal.
        /// It is cleared when the request completes.
        /// </summary>
        private ICancelable _topRefresher;

        /// <summary>
        /// Static, so it outlives this screen. It holds the place seen when the top dialog was last
        /// opened and is used to hide the change marker when the place has not moved since. -1
        /// means the dialog has not been opened.
        /// </summary>
        private static int _savedTournamentPosition = -1;

        public void Init()
        {
            _trainSquadsMenu.SetEnvironment(_dataCenter, _logic, _guiManager);

            UpdateAchievementCount();
            UpdateMarketCounter();
            UpdateHeroesCounter();
            InitTournamentPosition();
            _freeDailyPanel.Init(_logic);

            _dataCenter.Tutorial.TutorStageDone += OnHeroesChanged;
            _dataCenter.MapModel.MapItemModelCreated += OnMapItemModelCreated;
            _dataCenter.Achievements.RewardReadyCountChanged += OnAchievementCountChanged;
            _logic.Data.self.baseSkin.newAvailableSkinsChanged += OnNewAvailableSkinsChanged;
            _dataCenter.MapModel.HeadquartersLevelChanged += OnHeadquartersLevelChanged;
            _dataCenter.MapModel.OnMapModelInited += OnMapModelInited;
            _dataCenter.HeroesModel.OnHeroesChanged += OnHeroesChanged;
            _dataCenter.Tournament.SeasonCleared += _topButton.SetNoPosition;
            _dataCenter.Tournament.SeasonEnded += SetFinalTournamentPosition;
            _dataCenter.Chat.OnNewMessagesCountChanged += OnNewChatMessage;
            // Removing the handler first keeps a repeated Init from attaching it twice.
            _dataCenter.SalesModel.Updated -= UpdateSaleTag;
            _dataCenter.SalesModel.Updated += UpdateSaleTag;
            UpdateSaleTag();
            _logic.ClanChanged += OnClanChanged;

            // Called once directly so the chat badge and the clan chest effect reflect the current
            // state before any event fires.
            OnNewChatMessage();
            ShowClanChestEffect();
        }

        public void HighlightHeroesButton(bool on)
        {
            Material material = null;
            // The glow turns itself off after 3 seconds by calling back with false, which puts a
            // null material back on the button.
            if (on)
            {
                material = UnityEngine.Resources.Load<Material>("Materials/TutorialButtonGlow");
                Timer.Create(3f, () => HighlightHeroesButton(false));
            }
            if (_heroesButton == null)
            {
                return;
            }
            var image = _heroesButton.GetComponent<Image>();
            if (image != null)
            {
                image.material = material;
            }
            _heroesButton.targetGraphic.material = material;
        }

        private void UpdateSaleTag()
        {
            _saleTag.SetActive(_dataCenter.SalesModel.HasMarketSale());
        }

        private void OnClanChanged(lanvetor.rambo.clanData.ClanData clanData)
        {
            UpdateChatCounter();
        }

        private void OnNewChatMessage()
        {
            UpdateChatCounter();
        }

        private void UpdateChatCounter()
        {
            // Only unread clan-channel messages are counted, and a clan change triggers a recount.
            var count = _dataCenter.Chat.NewMessagesCount(ChatChannel.Clan);
            _chatCounter.SetValue(count);
        }
        public void UpdateSpeedUpAllCost()
        {
            _trainSquadsMenu.UpdateSpeedUpAllCost();
        }

        public void TrySetUnitsMenuVisible(bool visible)
        {
            _trainSquadsMenu.TrySetUnitsMenuVisible(visible);
        }

        private void DisposeTopRefresher()
        {
            if (_topRefresher == null)
            {
                return;
            }
            _topRefresher.Cancel();
            _topRefresher = null;
        }

        private void InitTournamentPosition()
        {
            // Cancels any earlier request so a late reply from it cannot overwrite the place set
            // below.
            DisposeTopRefresher();

            // The button shows no place unless a state below supplies one. Any other tournament
            // state leaves it that way.
            _topButton.SetNoPosition();

            switch(_dataCenter.Tournament.State)
            {
                case TournamentModel.TournamentState.InProgress:
                {
                    _topRefresher = _playersTopService.GetTournamentTop().Refresh(OnGetTournamentTopComplete);
                    break;
                }
                case TournamentModel.TournamentState.Ended:
                {
                    SetFinalTournamentPosition();
                    break;
                }
            }
        }

        private void OnGetTournamentTopComplete()
        {
            // The request has finished, so there is nothing left to cancel.
            _topRefresher = null;

            // The season may have ended while the request was pending. In that case the stored
            // final result is shown instead of the fetched list.
            if (_dataCenter.Tournament.State == TournamentModel.TournamentState.Ended)
            {
                SetFinalTournamentPosition();
                return;
            }

            // The place is the player's zero-based index in the fetched top. If that equals the
            // place saved when the top dialog was opened, the change is shown as 0; for example,
            // saved 4 and now at 4 hides a change of +2. If the player is absent from the list,
            // the button keeps no place.
            var position = 0;
            foreach(var player in _playersTopService.GetTournamentTop())
            {
                if (player.UserId == _dataCenter.PlayerModel.PlayerId)
                {
                    _topButton.SetPosition(position, _savedTournamentPosition == position ? 0 : player.TopPlacementChange);
                    break;
                }
                ++position;
            }
        }

        private void SetFinalTournamentPosition()
        {
            _topButton.SetPosition(_logic.Data.self.tournament.current.result.position, 0);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            // Unsubscribed before the other handlers, only when _dataCenter is set.
            if (_dataCenter != null) _dataCenter.SalesModel.Updated -= UpdateSaleTag;
            _freeDailyPanel.Dispose();
            DisposeTopRefresher();
            
            // These removals mirror the subscriptions made in Init, so the models stop calling
            // into this disposed screen.
            if (_dataCenter != null)
            {
                _dataCenter.Tutorial.TutorStageDone -= OnHeroesChanged;
                _dataCenter.MapModel.MapItemModelCreated -= OnMapItemModelCreated;
                _dataCenter.Achievements.RewardReadyCountChanged -= OnAchievementCountChanged;
                _logic.Data.self.baseSkin.newAvailableSkinsChanged -= OnNewAvailableSkinsChanged;
                _dataCenter.MapModel.HeadquartersLevelChanged -= OnHeadquartersLevelChanged;
                _dataCenter.MapModel.OnMapModelInited -= OnMapModelInited;
                _dataCenter.HeroesModel.OnHeroesChanged -= OnHeroesChanged;
                _dataCenter.Tournament.SeasonCleared -= _topButton.SetNoPosition;
                _dataCenter.Tournament.SeasonEnded -= SetFinalTournamentPosition;
                _dataCenter.Chat.OnNewMessagesCountChanged -= OnNewChatMessage;
            }

            if (_logic != null)
            {
                _logic.ClanChanged -= OnClanChanged;
            }
        }

        private void OnAchievementCountChanged(string kind, int count)
        {
            UpdateAchievementCount();
        }

        private void OnNewAvailableSkinsChanged(string[] skins)
        {
            UpdateAchievementCount();
        }

        private void OnMapItemModelCreated(IMapItemModel mapItemModel, bool state)
        {
            UpdateMarketCounter();
        }

        private void UpdateAchievementCount()
        {
            // The badge sums ready rewards and newly available base skins. For example, 3 rewards
            // and 2 skins show 5, and a null skin list counts as 0.
            var achievementsCount = _dataCenter.Achievements.GetTotalReadyRewards();
            var skins = _logic.Data.self.baseSkin.newAvailableSkins;
            var skinsCount = skins == null ? 0 : skins.Length;

            _achievementCounter.SetValue(achievementsCount + skinsCount);
        }


        public void OpenShopButton()
        {
            var shopController = _guiManager.TryGetOrCreate<ScreenPlayerMarket>();
            shopController.Init(MarketType.Premium);
        }

        public void OpenTopButton()
        {
            // Remembers the place being viewed and clears its change marker, so the next top
            // refresh reports no change for the same place.
            _savedTournamentPosition = _topButton.Position;
            _topButton.ClearPositionChange();
            TopDialog.Show(_dataCenter, _guiManager);
        }

        public void OpenAchievementsButton()
        {
            var achievementDialog = _guiManager.ShowDialog<AchievementsDialog>();
            achievementDialog.Init(AchievementsDialog.DialogTab.Achievements);
        }

        public void OpenOptionsButton()
        {
            var optionsDialog = _guiManager.ShowDialog<OptionsDialog>();
            optionsDialog.Init();
        }

        public void OpenClanButton()
        {
            // With a dock built, a player in a clan sees that clan's info and any other player
            // sees the clan dialog. Without a dock, the map's dock slot decides what happens.
            if (_dataCenter.MapModel.IsMapItemExist<DockModel>())
            {
                if (_logic.Clan != null)
                {
                    var cidClanInfo = _guiManager.ShowDialog<ClanInfoDialog>();
                    cidClanInfo.Init(_logic.Clan, null, 0);
                }
                else
                {
                    var dialog = _guiManager.ShowDialog<ClanDialog>();
                    dialog.Init(0, true, true);
                }
            }
            else
            {
                var dockSlotView = _dataCenter.MapView.GetSlot("dock");
                var dockSlotModel = _dataCenter.MapModel.GetSlot("dock");

                if (dockSlotView != null)
                {
                    int headquartersLevel;
                    // An unavailable slot with a headquarters restriction shows an alert that gets
                    // the restriction level plus one as its argument. In any other case the slot
                    // view's own click handler runs.
                    if (!dockSlotModel.Available && dockSlotModel.Def.restriction.HasHeadquartersRestriction(out headquartersLevel))
                        _guiManager.ShowAlert("clan_window_restriction_not_satisfied".Localize(headquartersLevel + 1));
                    else
                        dockSlotView.OnClickHandler();
                }
                else
                    Elravan.Log.Tracer.LogError("There is our dock?");
            }
        }

        public void OpenHeroButton()
        {
            var actionData = new HeroActionData
            {
                Type = HeroActionType.Base,
                MapId = _logic.Data.map.id,
            };
            // Showing the hero screen closes this one, at once at the lowest quality level.
            var disabler = _dataCenter.HeroesModel.HeroDisablers.CommonDisabler;
            var heroSelect = _guiManager.ShowScreen<ScreenHeroSelect>();
            heroSelect.Init(actionData, true, null, true, disabler);
        }

        private void ShowClanChestEffect()
        {
            // Earned clan chest points are fetched and, when there are any, shown as a fade effect
            // at the centre of the UI camera's viewport.
            var points = _dataCenter.ClanChestModel.FetchEarnedPoints();
            if (!points.HasValue) return;

            var effect = new Fx.ClanChestPoints.FadeInOutEffect(points.Value);
            effect.Start(GuiManager, CameraManager.Instance.UiCamera.ViewportToScreenPoint(new Vector2(0.5f, 0.5f)));
        }

        public void OpenChatPanel()
        {
            if(_dataCenter.Chat.IsAvailable)
            {
                _guiManager.ShowDialog<ChatChannelSelectorView>();
                // Opening the chat also asks the server to skip the clan chat tutorial step where
                // that applies.
                SkipChatTutorial();
            }
            else
            {
                _guiManager.ShowDialog<SimpleDialog>().InitOkDialog("chat_not_available_title".Localize(), 
                    "chat_not_available_text".Localize(), "ok_button".Localize(), false);
            }
            
        }

        private void SkipChatTutorial()
        {
            // Nothing is sent while that step is the current tutorial stage or is already marked
            // done. Otherwise a skip command goes out with no callback.
            if(_logic.Data.self.tutorialStage == evtedor.ReservedTutorId.Clan3Chat)
            {
                return;
            }

            if(_logic.Data.self.tutorialStagesDone != null && _logic.Data.self.tutorialStagesDone.ContainsKey(evtedor.ReservedTutorId.Clan3Chat)
                && _logic.Data.self.tutorialStagesDone[evtedor.ReservedTutorId.Clan3Chat])
            {
                return;
            }

            _logic.Commands.SkipClanChatTutorial(null);
        }
        
        public void GotoFight()
        {
            GameStateManager.OpenGlobalMap();
        }

        public void UpdateMarketCounter()
        {
            _marketCounter.SetValue(MarketManager.GetBadgeCount());
        }

        public void UpdateHeroesCounter()
        {
            _heroesCounter.SetValue(_dataCenter.HeroesModel.GetNewCount(true));
        }

        public void SetDisableBadges(bool value)
        {
            // The badge is recomputed right away so the counter reflects the new setting.
            MarketManager.SetDisableBadges(value);
            UpdateMarketCounter();
        }

        protected void OnHeadquartersLevelChanged(int level)
        {
            UpdateMarketCounter();
        }

        protected void OnHeroesChanged()
        {
            UpdateHeroesCounter();
        }

        private void OnMapModelInited()
        {
            MarketManager.Update();
        }

        private MarketManager _marketManager;
        /// <summary>
        /// Created on first access, so _logic, _dataCenter and _payments must be set by then. Later
        /// calls reuse the same instance.
        /// </summary>
        private MarketManager MarketManager
        {
            get
            {
                if(_marketManager == null)
                {
                    _marketManager = new MarketManager(_logic, _dataCenter, _payments);
                }
                return _marketManager;
            }
        }
    }
}
