/*
 * Clan carrier screen. Init finds the local player's clan membership and role, shows only the
 * chat, heroes and market buttons that role allows, and subscribes to chat count changes to keep
 * the clan chat badge current. The button handlers open the chat, market, hero selection, clan
 * info and tops views, and both back and map return home. OnDispose removes the chat subscription
 * that Init added.
 */
using lanvetor.rambo.clanData;
using Elravan.Gui;
using Rambo.Clan;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Chat;
using Rambo.Gui.Controllers.Elements;
using lanvetor.rambo.gameData;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Models;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui;
using Rambo.Gui.Data.Heroes;
using Rambo.Chat;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/Clans/ScreenCarrier")]
    public class ScreenCarrier : GuiController
    {
        [SerializeField] private Button _chatButton;
        [SerializeField] private Button _marketButton;
        [SerializeField] private Button _heroesButton;
        [SerializeField] private StretchCounter _chatCounter;

        private IMapEditableRestriction _restriction;
        private ClanDataBase _clan;

        public void Init(ClanDataBase clan)
        {
            _clan = clan;

            ClanMember self;
            // TryGetValue leaves self null when the player is not a member, which hides the chat
            // button.
            _clan.members.TryGetValue(_logic.Data.self.userId, out self);

            var member = ClanMemberRole.Create(self);
            // The restriction combines the role with the current clan war to decide whether
            // carrier heroes can be moved.
            _restriction = new WarMapRestriction(member, _logic.Clan.war);
            _chatButton.gameObject.SetActive(self != null);
            _heroesButton.gameObject.SetActive(_restriction.CanMoveCarrierHeroes(true));
            _marketButton.gameObject.SetActive(member.CanEditCarrierItems());

            _dataCenter.Chat.OnNewMessagesCountChanged += OnNewChatMessage;
            // Called once directly so the badge shows the current count before any change event
            // arrives.
            OnNewChatMessage();
        }

        public void OpenChatPanel()
        {
            _guiManager.ShowDialog<ChatChannelSelectorView>();
        }

        public void OnGotoMapClicked()
        {
            GameStateManager.ReturnHome();
        }

        public override bool OnAndroidBackButton()
        {
            OnGotoMapClicked();
            // Returning true marks the back press as handled.
            return true;
        }

        public void OnMarketClicked()
        {
            _guiManager.TryGetOrCreate<ScreenClanMarket>(DisplayMode.Screen).Init(MarketType.ClanEconomy);
        }

        public void OnHeroesClicked()
        {
            // The action tells the hero screen that it is picking heroes for the carrier on the
            // current clan map.
            var action = new HeroActionData
            {
                Type = HeroActionType.Carrier,
                MapId = _logic.Clan.map.id
            };
            // Showing the hero screen closes this one, at once at the lowest quality level.
            var disabler = _dataCenter.HeroesModel.HeroDisablers.CommonDisabler;
            _guiManager.ShowScreen<ScreenHeroSelect>().Init(action, true, null, false, disabler);
        }

        public void OnClansClicked()
        {
            _guiManager.ShowDialog<ClanInfoDialog>().Init(_clan);
        }

        public void OnTopsClicked()
        {
            TopDialog.Show(_dataCenter, _guiManager);
        }

        private void OnNewChatMessage()
        {
            UpdateChatCounter();
        }

        private void UpdateChatCounter()
        {
            // Only the clan channel counts toward this badge.
            int newMessagesCount = _dataCenter.Chat.NewMessagesCount(ChatChannel.Clan);
            _chatCounter.SetValue(newMessagesCount);
        }

        #region Destruction

        protected override void OnDispose()
        {
            base.OnDispose();

            // Removes the handler added in Init so the chat model stops calling a disposed screen.
            _dataCenter.Chat.OnNewMessagesCountChanged -= OnNewChatMessage;
        }

        #endregion
    }
}
