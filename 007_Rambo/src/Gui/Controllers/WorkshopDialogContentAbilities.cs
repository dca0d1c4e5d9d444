/*
 * Hosts three ability sub-panels (transform, level-up and bonuses), each paired with a TopButton
 * in _tabContentData. Init builds those pairs, subscribes to each button's Select event and marks
 * the transform button as selected. A click hides and deselects every other pair, then initialises
 * the chosen content and makes it current. Init must run before
 * InsertHeroAbilitiesCardIntoFreeLevelUpSlot or SwitchToUpgradeTab, because both read the list or
 * the stored services. Dispose unsubscribes the buttons and disposes only the current content.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    public class WorkshopDialogContentAbilities : MonoBehaviour
    {
        [SerializeField] private TopButton _showTransformPanelButton;
        [SerializeField] private TopButton _showLevelUpPanelButton;
        [SerializeField] private TopButton _showBonusesPanelButton;

        [SerializeField] private WorkshopDialogContentAbilitiesTransform _contentAbilitiesTransform;
        [SerializeField] private WorkshopDialogContentAbilitiesLevelUp _contentAbilitiesLevelUp;
        [SerializeField] private WorkshopDialogContentAbilityBonuses _contentAbilityBonuses;


        private ISharedLogic _logic;
        private IDataCenter _dataCenter;
        private IGuiManager _guiManager;

        /// <summary>
        /// Stays null until Init runs, which Dispose checks for.
        /// </summary>
        List<WorkshopDialogTabContentData> _tabContentData;

        /// <summary>
        /// Stays null until a button click picks a panel. Dispose skips it when null.
        /// </summary>
        IWorkshopDialogContentAbilitiesAction _currentContent;

        public void Init(ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager)
        {
            _tabContentData = new List<WorkshopDialogTabContentData>()
            {
                new WorkshopDialogTabContentData(_showTransformPanelButton, _contentAbilitiesTransform),
                new WorkshopDialogTabContentData(_showLevelUpPanelButton, _contentAbilitiesLevelUp),
                new WorkshopDialogTabContentData(_showBonusesPanelButton, _contentAbilityBonuses)
            };

            _logic = logic;
            _dataCenter = dataCenter;
            _guiManager = guiManager;

            foreach (var tab in _tabContentData)
            {
                tab.Button.Select += OnContentTabButtonClicked;
            }

            _showTransformPanelButton.Selected = true;
        }

        /// <summary>
        /// Pairs a button with the panel it reveals. The panel is typed by its interface so all
        /// three panel kinds fit in one list.
        /// </summary>
        class WorkshopDialogTabContentData
        {
            public TopButton Button { get; private set; }
            public IWorkshopDialogContentAbilitiesAction Content { get; private set; }

            public WorkshopDialogTabContentData(TopButton button, IWorkshopDialogContentAbilitiesAction content)
            {
                Button = button;
                Content = content;
            }
        }

        public void InsertHeroAbilitiesCardIntoFreeLevelUpSlot(HeroAbilitySlotTransitData data)
        {
            // First throws if no pair holds the level-up content. The match uses Equals on the
            // content.
            var levelUpTabData = _tabContentData.First(z => z.Content.Equals(_contentAbilitiesLevelUp));
            levelUpTabData.Button.Selected = true;

            // Initialises the level-up panel directly, so _currentContent is not changed here and
            // other panels are not hidden by this call.
            _contentAbilitiesLevelUp.Init(_logic, _guiManager, _dataCenter);
            _contentAbilitiesLevelUp.ForceInsertReservedHeroAbility(data);
        }


        public void Dispose()
        {
            // Guards a Dispose that arrives before Init, for example when the parent dialog first
            // switches to crafting.
            if (_tabContentData != null)
            {
                foreach (var tab in _tabContentData)
                {
                    tab.Button.Select -= OnContentTabButtonClicked;
                }
            }

            if (_currentContent != null)
            {
                _currentContent.Dispose();
            }

            // Clears the default selection so that the next Init starts from a known state.
            _showTransformPanelButton.Selected = false;
        }

        void OnContentTabButtonClicked(ISelectable selectable)
        {
            foreach (var tab in _tabContentData)
            {
                // Compares references after a cast, which throws for any selectable that is not a
                // TopButton. If no button matches, _currentContent keeps its previous value.
                if (tab.Button == (TopButton) selectable)
                {
                    _currentContent = tab.Content;
                }
                else
                {
                    tab.Content.Hide();
                    tab.Button.Selected = false;
                }
            }

            // The chosen panel is initialised again even when it was already current.
            _currentContent.Init(_logic, _guiManager, _dataCenter);
        }

        public void SwitchToUpgradeTab()
        {
            _showLevelUpPanelButton.Selected = true;

            // Calls the handler directly so that the level-up panel becomes current and the other
            // panels are hidden.
            OnContentTabButtonClicked(_showLevelUpPanelButton);
        }
    }
}
