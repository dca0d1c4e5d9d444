/*
 * Runs the workshop dialog, which switches between a crafting panel and an abilities panel held as
 * serialized children. An Init overload stores the model and an optional material ID to scroll to,
 * then checks the abilities unlock restriction and selects a tab. The tab handlers activate one
 * panel, dispose the other and initialise the chosen one with the dialog's logic, data centre and
 * GUI manager. _currentContent records which panel is live, so repeat clicks do nothing and the
 * public scroll and upgrade calls know where to go.
 */
using Elravan.Locale;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Services.ViewServices;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using UnityEngine;
using static Rambo.Locales.LocaleDictionary;

namespace Rambo.Gui.Controllers
{

    [Resource("Gui/WorkshopDialog")]
    public class WorkshopDialog : GuiController, IScrollable, IScrollLockable
    {
        [SerializeField] private WorkshopDialogContentAbilities _abilitiesContent;

        [SerializeField] private WorkshopDialogContentCraft _craftContent;

        [SerializeField] private DialogTabsManager _tabsManager;

        [SerializeField] private Elements.DialogTab _craftTab;
        [SerializeField] private Elements.DialogTab _abilitiesTab;

        private WorkshopModel _workshopModel;

        private string _scrollToMaterialID;
        private bool _abilitiesTabUnlocked;
        private MonoBehaviour _currentContent;

        /// <summary>
        /// Cast to int as tab indexes for _tabsManager, so Craft is 0 and Abilities is 1.
        /// </summary>
        public enum WorkshopTabs
        {
            Craft,
            Abilities,
        }

        /// <summary>
        /// Opens on the abilities tab and places the given ability card into a free level-up slot.
        /// The insert relies on the abilities content's Init having already built its tab list.
        /// </summary>
        public void Init(WorkshopModel workshopModel, HeroAbilitySlotTransitData selectedAbility)
        {
            Init(workshopModel, null, WorkshopTabs.Abilities);

            // When the tab is locked, no card is inserted and the player is shown the lock warning
            // instead.
            if (_abilitiesTabUnlocked)
            {
                _abilitiesContent.InsertHeroAbilitiesCardIntoFreeLevelUpSlot(selectedAbility);
            }
            else
            {
                _guiManager.ShowAlert(WorkshopLocale.AbilitiesTabLockedWarning.Key.Localize(_workshopModel.GetAbilitiesTabUnlockLevel() + 1));
            }
        }

        public void Init(WorkshopModel workshopModel, string scrollToMaterial = null, WorkshopTabs tab = WorkshopTabs.Craft)
        {
            _workshopModel = workshopModel;
            _scrollToMaterialID = scrollToMaterial;

            RestrictionsDef abilitiesTabRestriction = _logic.Defs.workshopAbilitiesUpgradeSettings.tabUnlockRestriction;
            bool abilitiesTabUnlocked = _dataCenter.RestrictionManager.IsRestrictionSatisfied(abilitiesTabRestriction);
            _abilitiesTabUnlocked = abilitiesTabUnlocked;

            // A locked abilities tab overrides the requested tab: asking for Abilities while
            // locked selects index 0, Craft.
            _tabsManager.SelectTab((int)(abilitiesTabUnlocked ? tab : WorkshopTabs.Craft));

            if (!_abilitiesTabUnlocked)
            {
                // Greys out the abilities tab so it looks locked. This is applied only while the
                // restriction is unsatisfied.
                GuiEffect.Desaturate(_abilitiesTab.gameObject, this, false, null);
            }
        }

        public void LockScroll(bool locked)
        {
            _craftContent.LockScroll(locked);
        }

        public void ScrollTo(string target)
        {
            _craftContent.ScrollToRecipeItem(target, true);
        }

        public void OnCraftClicked()
        {
            // Returning early stops the crafting panel from being subscribed and initialised a
            // second time while it is already shown.
            if (_currentContent == _craftContent)
                return;

            _craftContent.gameObject.SetActive(true);
            _abilitiesContent.gameObject.SetActive(false);

            // The abilities panel's Dispose checks whether it was ever initialised, so this is
            // fine on the first switch.
            _abilitiesContent.Dispose();

            // Forwards the crafting panel's Close event so that the panel can close the whole
            // dialog.
            _craftContent.Close += Close;

            _craftContent.Init(_logic, _dataCenter, _guiManager, Use<ITransitionService>(), _workshopModel, _scrollToMaterialID);

            _currentContent = _craftContent;
        }

        public void OnAbilitiesClicked()
        {
            if (_abilitiesTabUnlocked == false)
            {
                // Moves the tab strip back to Craft so it does not stay on a locked tab.
                _tabsManager.SelectTab((int)WorkshopTabs.Craft);
                _guiManager.ShowAlert(WorkshopLocale.AbilitiesTabLockedWarning.Key.Localize(_workshopModel.GetAbilitiesTabUnlockLevel() + 1));
                return;
            }

            if (_currentContent == _abilitiesContent)
                return;

            _craftContent.gameObject.SetActive(false);
            _craftContent.Dispose();

            _abilitiesContent.gameObject.SetActive(true);

            _abilitiesContent.Init(_logic, _dataCenter, _guiManager);

            _currentContent = _abilitiesContent;
        }

        protected override void OnDispose()
        {
            // These are Unity null checks, so they cover references that are unassigned or already
            // destroyed during teardown.
            if (_craftContent != null)
                _craftContent.Dispose();

            if (_abilitiesContent != null)
                _abilitiesContent.Dispose();

            base.OnDispose();
        }

        public void SwitchToUpgradeAbilities()
        {
            OnAbilitiesClicked();
            // If the abilities tab is locked, OnAbilitiesClicked leaves the crafting panel
            // current, so there is no upgrade tab to switch to.
            if (_currentContent != _abilitiesContent)
                return;

            _abilitiesContent.SwitchToUpgradeTab();
        }
    }
}
