/*
 * Renders one duel participant row, which a carousel reuses for different players. The carousel
 * pushes player data into the view model, and bindings then fill the name, power, level, avatar,
 * modifier icons, right-hand panel and self highlight. Modifier icon views are pooled and only
 * hidden between uses. Right-panel views are created for each player and closed on Clear. Clear
 * also stops avatar loading and restores the default sprite, so a recycled row keeps nothing
 * visible from its previous player.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Rambo.Resources;
using Rambo;
using Rambo.Gui;
using Rambo.Gui.Controllers.Buttons;
using Rambo.Gui.Data;
using Rambo.Gui.Tabs;
using Rambo.Social;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource("Gui/MiniGames/DuelClub/DuelParticipantElementView")]
    public class DuelParticipantElementView : GuiView<DuelParticipantElementViewModel>, ICarouselItem<DuelClubPlayerGameData>
    {
        private const string RegularColorKey = "regularColor";
        private const string PlayerColorKey = "playerColor";

        [Header("PlayerInfo")]
        [SerializeField] private Text _playerNameText;
        [SerializeField] protected Image _avatar;
        [SerializeField] private Text _playerPower;
        [SerializeField] private Text _playerLevel;
        [SerializeField] private Sprite _playerDefaultSprite;
        [SerializeField] private ButtonHelpTooltip _tooltipButton;

        [Header("Modifiers")]
        [SerializeField] private Transform _modifiersParent;

        [Header("RightGroup")]
        [SerializeField] private Transform _rightContainer;

        [Header("Color map")]
        [SerializeField] private ColorsMap _colorMap;
        [SerializeField] private Image _backGround;

        private readonly List<OpponentModifierView> _modifierViews = new List<OpponentModifierView>();
        private readonly ComponentCreator _buttonsCreator = new ComponentCreator();
        
        private readonly List<IView> _rightPanelViews = new List<IView>();

        /// <summary>
        /// The carousel identifies this row by the view model's current player data.
        /// </summary>
        DuelClubPlayerGameData ICarouselItem<DuelClubPlayerGameData>.Data => ViewModel.PlayerData;
        RectTransform ICarouselItem<DuelClubPlayerGameData>.Rect => gameObject.RectTransform();

        /// <summary>
        /// If the data differs from the current player, the view model rebuilds its panel items and
        /// raises a change for every property, which reaches the setters below through the
        /// bindings.
        /// </summary>
        void ICarouselItem<DuelClubPlayerGameData>.Init(DuelClubPlayerGameData data)
        {
            ViewModel.SetOpponentData(data);
        }

        void ICarouselItem<DuelClubPlayerGameData>.Clear()
        {
            // Modifier views stay in the pool and are only hidden; the right-panel views are
            // closed and dropped.
            HideAllModifiers();
            ClearRightPanelViews();
            _avatar.StopIconLoading();
            _avatar.sprite = _playerDefaultSprite;
        }

        private string Name
        {
            get { throw new NotSupportedException(); }
            set => _playerNameText.text = value;
        }

        private LocalizedString Power
        {
            get { throw new NotSupportedException(); }
            set => _playerPower.text = value;
        }

        private LocalizedString Level
        {
            get { throw new NotSupportedException(); }
            set => _playerLevel.text = value;
        }

        private string AvatarUrl
        {
            get { throw new NotSupportedException(); }
            set => _avatar.LoadIcon(value);
        }

        /// <summary>
        /// Every new array first hides all pooled views. With 5 pooled views and 2 ids, only views
        /// 0 and 1 end up active.
        /// </summary>
        private string[] ModifierIds
        {
            get { throw new NotSupportedException(); }
            set
            {
                HideAllModifiers();
                PopulateModifiers(value);
            }
        }
        
        /// <summary>
        /// New views are appended to the right panel. Earlier ones are removed only by the carousel
        /// Clear, not by this setter.
        /// </summary>
        private IEnumerable<IViewModel> InteractableModels
        {
            get { throw new NotSupportedException(); }
            set => CreateRightPanelViews(value);
        }

        /// <summary>
        /// The local player's own row gets the player color and a disabled tooltip button; every
        /// other row gets the regular color.
        /// </summary>
        private bool IsSelf
        {
            get { throw new NotSupportedException(); }
            set
            {
                _backGround.color = value ? _colorMap.GetColor(PlayerColorKey) : _colorMap.GetColor(RegularColorKey);
                _tooltipButton.enabled = !value;
            }
        }

        private void PopulateModifiers(string[] modifierIds)
        {
            // A null array means no modifiers: every pooled view stays hidden after
            // HideAllModifiers.
            if (modifierIds == null)
                return;
            
            for (var i = 0; i < modifierIds.Length; i++)
            {
                var modifierView = GetView(i);
                modifierView.gameObject.SetActive(true);
                modifierView.ViewModel.Init(modifierIds[i]);
            }
        }

        /// <summary>
        /// Returns the pooled view at the index or creates one under the modifiers parent.
        /// PopulateModifiers asks for indexes in ascending order from 0, so a new view always lands
        /// at the next position.
        /// </summary>
        private OpponentModifierView GetView(int index)
        {
            if (_modifierViews.Count > index) 
                return _modifierViews[index];
            
            var newView = GuiManager.ShowComponent<OpponentModifierView>(_modifiersParent);
            _modifierViews.Add(newView);
            return newView;
        }

        private void HideAllModifiers()
        {
            foreach (var modifierView in _modifierViews)
            {
                modifierView.gameObject.SetActive(false);
            }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => Name,vm => vm.Name);
            Bind(() => Power, vm => vm.Power);
            Bind(() => Level, vm => vm.Level);
            Bind(() => AvatarUrl, vm => vm.AvatarUrl);
            Bind(() => ModifierIds, vm => vm.Modifiers);
            Bind(() => InteractableModels,vm=>vm.InteractableModels);
            Bind(()=>IsSelf,vm=>vm.IsSelf);
        }

        /// <summary>
        /// Each view model is built through _buttonsCreator, so it must be one of the types
        /// registered in OnContainerSet.
        /// </summary>
        private void CreateRightPanelViews(IEnumerable<IViewModel> vms)
        {
            foreach (var vm in vms)
            {
                var view = _buttonsCreator.Create(_rightContainer, GuiManager, vm);
                _rightPanelViews.Add(view);
            }
        }

        /// <summary>
        /// Runs when the tooltip content is created. It fills the content with the current player's
        /// name and a single localized visit button entry.
        /// </summary>
        private void InitTooltipContent(HelpTooltipContentBase content)
        {
            var buttonTooltip = content as HelpTooltipButton;
            buttonTooltip.Init(ViewModel.PlayerData.Name, new List<ButtonCallbackEntry>
            {
                new ButtonCallbackEntry("visit_player_button_text".Localize(), OnVisitButtonClick, null, null, false)
            }, true);
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // The handler is subscribed once, at creation. It reads ViewModel.PlayerData only when
            // a tooltip is created, so the name comes from the player shown at that moment.
            _tooltipButton.OnTooltipCreated += InitTooltipContent;
        }

        /// <summary>
        /// Closes the tooltip, then asks the view model to visit. The view model ignores the
        /// request when the player has no map id.
        /// </summary>
        private void OnVisitButtonClick()
        {
            _tooltipButton.Close();
            ViewModel.VisitPlayer();
        }

        /// <summary>
        /// Each view is closed first and the list is then emptied, so the next player starts with
        /// an empty panel.
        /// </summary>
        private void ClearRightPanelViews()
        {
            foreach (var view in _rightPanelViews)
            {
                view.Close();
            }
            _rightPanelViews.Clear();
        }

        /// <summary>
        /// These registrations are the types CreateRightPanelViews can build: text buttons,
        /// resource buttons, energy and opponent score.
        /// </summary>
        public override void OnContainerSet()
        {
            base.OnContainerSet();
            
            _buttonsCreator.RegisterView<TextButtonView>();
            _buttonsCreator.RegisterView<ResourceButtonView>();
            _buttonsCreator.RegisterView<EnergyView>();
            _buttonsCreator.RegisterView<DuelOpponentScoreView>();
        }

        /// <summary>
        /// The carousel's Close is implemented explicitly and delegates to the view's own Close.
        /// </summary>
        void ICarouselItem<DuelClubPlayerGameData>.Close()
        {
            Close();
        }
    }
}
