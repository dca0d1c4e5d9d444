/*
 * Base for dialogs that show one hero card. It creates the card from a prefab on Awake, routes the
 * card's add, change and info clicks to handlers, and removes those handlers on dispose.
 * Subclasses decide what changing a hero, moving to the next or previous hero and locking the
 * scroll mean. They fill the card either from an owned hero id or from a definition id.
 */
using JetBrains.Annotations;
using UnityEngine;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Handles hero selection, including:
    /// - disabled heroes, 
    /// - prev/next select buttons, 
    /// - hero info dialog
    /// - maintains scroll lock
    /// </summary>
    public abstract class HeroSelectionDialog : GuiController, IScrollLockable
    {
        [SerializeField]
        private Transform _heroCardContainer = null;
        [SerializeField]
        private GameObject _heroCardPrefab = null;
        [SerializeField]
        protected Text _titleText = null;
        [SerializeField]
        protected Transform _nextButton = null;
        [SerializeField]
        protected Transform _prevButton = null;

        protected HeroCardElement _heroCard;

        public HeroCardElement HeroCard
        {
            get { return _heroCard; }
        }
        
        /// <summary>
        /// Returns -1 while the card holds no hero.
        /// </summary>
        public int HeroId
        {
            get { return _heroCard.Hero == null ? -1 : _heroCard.Hero.Id; }
        }

        private string _defId;
        
        public string DefId
        {
            get { return _defId; }
        }

        private void Awake()
        {
            // The card must exist before any handler is wired or SetHero or SetDef is called, so
            // subclasses rely on Awake having run.
            _heroCard = _heroCardPrefab.InstantiateInParent<HeroCardElement>(_heroCardContainer, false);

            // Removing each handler before adding it keeps a repeated call from registering it
            // twice. Adding a hero and changing a hero both lead to OnChangeHeroClicked.
            _heroCard.AddHeroClicked -= OnChangeHeroClicked;
            _heroCard.AddHeroClicked += OnChangeHeroClicked;
            
            _heroCard.ChangeHeroClicked -= OnChangeHeroClicked;
            _heroCard.ChangeHeroClicked += OnChangeHeroClicked;

            _heroCard.HeroInfoClicked -= OnHeroInfoClicked;
            _heroCard.HeroInfoClicked += OnHeroInfoClicked;
        }

        public abstract void OnChangeHeroClicked();
        public abstract void LockScroll(bool value);
        
        public abstract void NextHeroClicked();
        public abstract void PrevHeroClicked();
        
        /// <summary>
        /// Fills the card from an owned hero. The last flag is true here and false in SetDef, and
        /// it is the only flag that differs between the two.
        /// </summary>
        protected virtual void SetHero(int heroId)
        {
            _heroCard.Init(_dataCenter, _logic, new HeroCardElement.Data.Owned
            {
                HeroId = heroId,
            }, _guiManager,
                true,
                true,
                false,
                true
            );
        }

        protected void SetDef(string defId)
        {
            // Only this path records the definition id that DefId returns.
            _defId = defId;
            _heroCard.Init(_dataCenter, _logic, new HeroCardElement.Data.Unowned
            {
                DefId = defId,
            }, _guiManager,
                true,
                true,
                false,
                false
            );
        }

        protected virtual void OnHeroInfoClicked()
        {
            // Passes every owned hero along with the selected id, so the info dialog receives the
            // full list.
            _guiManager.ShowDialog<InfoHeroDialog>().Init(HeroId, _logic.Data.self.heroes.Values);
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            // Mirrors the subscriptions made in Awake so the card no longer calls into a disposed
            // dialog.
            _heroCard.AddHeroClicked -= OnChangeHeroClicked;
            _heroCard.ChangeHeroClicked -= OnChangeHeroClicked;
            _heroCard.HeroInfoClicked -= OnHeroInfoClicked;
        }
    }

}
