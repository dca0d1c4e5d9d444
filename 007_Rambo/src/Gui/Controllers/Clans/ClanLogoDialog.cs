/*
 * Lets the player edit a clan logo. Four selectors pick the front sprite, front colour, back
 * sprite and back colour from the clan defs, and each pick rebuilds the logo and re-renders the
 * preview. The confirm button stays disabled and desaturated while the edited logo equals the one
 * passed to Init. On confirm, Done receives the edited logo and the dialog closes. Init must run
 * first, because it seeds both logos and subscribes the selectors.
 */
using System;
using System.Linq;
using Elravan.Locale;
using Rambo.Clans;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    [Resource("Gui/Clans/ClanLogoDialog")]
    public class ClanLogoDialog : GuiController
    {
        /// <summary>
        /// Receives the edited logo on confirm; cleared on dispose.
        /// </summary>
        public event Action<ClanLogo> Done;

        [SerializeField] 
        private Button _button;

        [SerializeField] 
        private Text _buttonLabel;

        [SerializeField] 
        private LogoPartSpriteSelector _frontSelector;
        
        [SerializeField] 
        private LogoPartColorSelector _frontColorSelector;

        [SerializeField] 
        private LogoPartSpriteSelector _backSelector;

        [SerializeField] 
        private LogoPartColorSelector _backColorSelector;

        [SerializeField] 
        private ClanLogoRenderer _logoRenderer;

        private ClanLogo _logo;
        /// <summary>
        /// The logo passed to Init, kept so UpdateButton can tell whether anything changed.
        /// </summary>
        private ClanLogo _origLogo;
        
        public void Init(ClanLogo logo)
        {
            _buttonLabel.text = "update_button".Localize();
            
            // The Logo setter also renders the preview; the selector Init calls below read their
            // starting indices from _logo, so this assignment must come first.
            Logo = _origLogo = logo;
            
            _frontSelector.Init("clan_logo_front".Localize(), _logic.Defs.clan.fronts.ToList(), _logo.FrontIndex);
            _frontSelector.Select += OnFrontSelected;
            
            _frontColorSelector.Init("clan_logo_frontcolor".Localize(), _logic.Defs.clan.frontColors.ToList(), _logo.FrontColorIndex);
            _frontColorSelector.Select += OnFrontColorSelected;
            
            _backSelector.Init("clan_logo_back".Localize(), _logic.Defs.clan.backs.ToList(), _logo.BackIndex);
            _backSelector.Select += OnBackSelected;
           
            _backColorSelector.Init("clan_logo_backcolor".Localize(), _logic.Defs.clan.backColors.ToList(), _logo.BackColorIndex);
            _backColorSelector.Select += OnBackColorSelected;
            
            UpdateButton();
        }

        public void OnDoneClicked()
        {
            Done?.Invoke(_logo);
            Close();
        }

        private void OnFrontSelected(string sprite)
        {
            // Maps the chosen sprite back to its position in the defs array, since the logo stores
            // indices, not sprites.
            byte frontIndex = (byte) Array.IndexOf(_logic.Defs.clan.fronts, sprite);
            // The logo is rebuilt with one part replaced and the other three copied from the
            // current logo; the three handlers below follow the same pattern.
            Logo = new ClanLogo(frontIndex, _logo.FrontColorIndex, _logo.BackIndex, _logo.BackColorIndex);
            UpdateButton();
        }

        private void OnFrontColorSelected(int color)
        {
            byte colorIndex = (byte) Array.IndexOf(_logic.Defs.clan.frontColors, color);
            Logo = new ClanLogo(_logo.FrontIndex, colorIndex, _logo.BackIndex, _logo.BackColorIndex);
            UpdateButton();
        }

        private void OnBackSelected(string sprite)
        {
            byte backIndex = (byte) Array.IndexOf(_logic.Defs.clan.backs, sprite);
            Logo = new ClanLogo(_logo.FrontIndex, _logo.FrontColorIndex, backIndex, _logo.BackColorIndex);
            UpdateButton();
        }

        private void OnBackColorSelected(int color)
        {
            byte colorIndex = (byte) Array.IndexOf(_logic.Defs.clan.backColors, color);
            Logo = new ClanLogo(_logo.FrontIndex, _logo.FrontColorIndex, _logo.BackIndex, colorIndex);
            UpdateButton();
        }

        private void UpdateButton()
        {
            // Uses ClanLogo's == comparison; picking parts that return to the original logo
            // disables the button again.
            bool isEqual = _logo == _origLogo;

            _button.interactable = !isEqual;
            GuiEffect.DesaturateEnable(isEqual, _button.gameObject, this);
        }

        /// <summary>
        /// Setter only; keeps _logo and the preview renderer in step.
        /// </summary>
        private ClanLogo Logo
        {
            set
            {
                _logo = value;
                _logoRenderer.Init(_logo, _logic.Defs.clan);
            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            Done = null;
        }
    }
}
