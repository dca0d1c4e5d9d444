using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Clan;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Clans.Data
{
    /// <summary>
    /// One member row of a clan list: place, name, level, role, rating, donate level, chest points
    /// and whether the member skips wars and headhunting, each shown as the list wants. Its
    /// tooltip offers a visit, the role change the viewer may make, the removal the viewer may do,
    /// and the list's own button.
    /// </summary>
    [Resource("Gui/Clans/ClanMemberElement")]
    public class ClanMemberElement : GuiController, ICarouselItem<ClanMemberData>
    {
        [SerializeField] private Text _placeText;
        [SerializeField] private Text _nameText;
        [SerializeField] private Text _levelText;
        [SerializeField] private Text _roleText;
        [SerializeField] private Text _ratingText;
        [SerializeField] private Text _donateLevelText;
        [SerializeField] private Text _clanChestPointsText;
        [SerializeField] private GameObject _skipWarsMark;
        [SerializeField] private GameObject _skipHeadhuntingMark;
        [SerializeField] private GameObject _warParticipation;
        [SerializeField] private GameObject _headhuntingParticipation;
        [SerializeField] private GameObject _separator;
        [SerializeField] private ButtonHelpTooltip _tooltip;

        private IDataCenter _env;
        private IGuiManager _envGuiManager;
        private ISharedLogic _envLogic;
        private Action _onUpdate;
        private Action _onCloseParent;
        private ClanMemberRole? _changeableRole;
        private Action<string, ClanMemberRole> _onRoleChanged;
        private readonly List<KeyValuePair<string, Action>> _extraButtons = new List<KeyValuePair<string, Action>>();

        public ClanMemberData Data { get; private set; }

        public RectTransform Rect
        {
            get { return transform as RectTransform; }
        }

        private IDataCenter DataCenter
        {
            get { return _env ?? _dataCenter; }
        }

        private IGuiManager GuiManager
        {
            get { return _envGuiManager ?? _guiManager; }
        }

        private ISharedLogic Logic
        {
            get { return _envLogic ?? _logic; }
        }

        public void SetEnvironment(IDataCenter dataCenter, IGuiManager guiManager, ISharedLogic logic)
        {
            _env = dataCenter;
            _envGuiManager = guiManager;
            _envLogic = logic;
        }

        /// <summary>
        /// update reloads the list after a change made from the row; closeParent closes the window
        /// the list is in (before a visit).
        /// </summary>
        public void SetCallBacks(Action update, Action closeParent)
        {
            _onUpdate = update;
            _onCloseParent = closeParent;
        }

        public void SetUserRole(ClanMemberRole role)
        {
            _roleText.text = role.Localize();
            _roleText.color = role.Color;
        }

        public void SetUserSkipWarsState(ClanMemberData.SkipWarsState state)
        {
            // Skipping now: told to skip, or to come back only from the next war.
            _skipWarsMark.SetActive(state == ClanMemberData.SkipWarsState.Skip || state == ClanMemberData.SkipWarsState.ParticipateNext);
        }

        public void SetUserSkipHeadHuntState(bool skip)
        {
            _skipHeadhuntingMark.SetActive(skip);
        }

        public void SetPlaceVisible(bool visible) { _placeText.gameObject.SetActive(visible); }
        public void SetDonateLevelVisible(bool visible) { _donateLevelText.gameObject.SetActive(visible); }
        public void SetRatingVisible(bool visible) { _ratingText.gameObject.SetActive(visible); }
        public void SetClanChestPointsVisible(bool visible) { _clanChestPointsText.gameObject.SetActive(visible); }
        public void SetClanWarParticipationVisible(bool visible) { _warParticipation.SetActive(visible); }
        public void SetClanHeadhuntingParticipationVisible(bool visible) { _headhuntingParticipation.SetActive(visible); }

        /// <summary>
        /// Offers the roles the viewer may give instead of the member's current one, and the
        /// member's removal.
        /// </summary>
        public void SetCanChangeRoles(ClanMemberRole role, Action<string, ClanMemberRole> onChanged)
        {
            _changeableRole = role;
            _onRoleChanged = onChanged;
        }

        /// <summary>
        /// A button of the list's own (such as choosing this member), added to the tooltip.
        /// </summary>
        public void SetButtonActive(string localeKey, Action action)
        {
            _extraButtons.Add(new KeyValuePair<string, Action>(localeKey, action));
        }

        public void Init(ClanMemberData data)
        {
            Init(data, false);
        }

        /// <summary>
        /// The last row of a list has no separator under it.
        /// </summary>
        public void Init(ClanMemberData data, bool isLast)
        {
            Data = data;
            var player = data.PlayerData;
            _placeText.text = (data.Place + 1).ToString();
            _nameText.text = player.Name;
            _levelText.text = player.Level.ToString();
            _ratingText.text = Formatter.SplitNumber(player.Rating);
            _donateLevelText.text = player.ClanDonateLevel.ToString();
            _clanChestPointsText.text = Formatter.SplitNumber(data.ClanChestPoints);
            _separator.SetActive(!isLast);
            InitTooltip();
        }

        public void HideRoleDropdownList()
        {
            _tooltip.Hide();
        }

        public void Clear()
        {
            Data = null;
        }

        private void InitTooltip()
        {
            var buttons = new List<ButtonCallbackEntry>();
            var isSelf = Data.PlayerData.UserId == Logic.Data.self.userId;

            if (!isSelf && !string.IsNullOrEmpty(Data.PlayerData.MapId))
                buttons.Add(new ButtonCallbackEntry("clan_member_visit".Localize(), OnVisit));

            if (!isSelf && _changeableRole.HasValue)
            {
                foreach (var role in ClanMemberRole.GetValues())
                {
                    if (role == _changeableRole.Value || !OwnRole.CanChangeRoleTo(role))
                        continue;

                    var newRole = role;
                    buttons.Add(new ButtonCallbackEntry(newRole.Localize(), () => OnRoleSelected(newRole)));
                }
            }

            // The list lets the viewer change a member's role exactly when the viewer may remove
            // the member, so both go together.
            if (!isSelf && _changeableRole.HasValue)
                buttons.Add(new ButtonCallbackEntry("clan_member_kick".Localize(), OnKick));

            foreach (var extra in _extraButtons)
            {
                var action = extra.Value;
                buttons.Add(new ButtonCallbackEntry(extra.Key.Localize(), () => action()));
            }

            _tooltip.enabled = buttons.Count > 0;
            _tooltip.OnTooltipCreated += tooltip => tooltip.GetTooltipBehaviour<HelpTooltipButton>().Init(buttons);
        }

        /// <summary>
        /// The viewer's role in the player's own clan; a viewer of another clan has none.
        /// </summary>
        private ClanMemberRole OwnRole
        {
            get
            {
                ClanMember member = null;
                if (Logic.Clan != null)
                    Logic.Clan.members.TryGetValue(Logic.Data.self.userId, out member);
                return ClanMemberRole.Create(member);
            }
        }

        private void OnVisit()
        {
            _tooltip.Close();
            if (_onCloseParent != null)
                _onCloseParent();
            GameStateManager.MapVisitPreview(Data.PlayerData.MapId, Data.PlayerData.UserId);
        }

        private void OnRoleSelected(ClanMemberRole role)
        {
            _tooltip.Close();
            if (_onRoleChanged != null)
                _onRoleChanged(Data.PlayerData.UserId, role);
        }

        /// <summary>
        /// The removal asks first; the list reloads after it.
        /// </summary>
        private void OnKick()
        {
            _tooltip.Close();
            var userId = Data.PlayerData.UserId;
            var dialog = GuiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog("clan_label".Localize(), "clan_kick_question".Localize(Data.PlayerData.Name),
                "yes_button".Localize(), "no_button".Localize());
            dialog.OnYesCallback += () =>
            {
                DataCenter.ClanManager.RemoveClanMember(userId);
                if (_onUpdate != null)
                    _onUpdate();
            };
        }
    }
}
