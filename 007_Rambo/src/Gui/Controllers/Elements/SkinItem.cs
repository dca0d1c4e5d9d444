/*
 * Shows one base skin as a card with its name, icon, unlock requirement and progress, perk bonus
 * text, and the preview, apply-skin and apply-bonus buttons that fit its state. Init stores the
 * skin id and services, subscribes to changes in the active skin bonus and in skin progress, then
 * draws the card. Each of those changes redraws the whole card through UpdateData, and OnDestroy
 * removes both subscriptions. The button handlers open yes/no dialogs and pass the choice to the
 * shared logic commands, whose callbacks either refresh the card or return home and reopen the
 * achievements dialog on its Skins tab.
 */
using Elravan.Locale;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class SkinItem : MonoBehaviour
    {
        [SerializeField] private Text _nameText;
        [SerializeField] private GameObject _backImage;
        [SerializeField] public Image _skinIcon;
        [SerializeField] protected Text _requirementsText;
        [SerializeField] protected Text _bonusText;
        [SerializeField] private GameObject _progressBlock;
        [SerializeField] private ProgresBase _progressBar;
        [SerializeField] private GameObject _lockedBonus;
        [SerializeField] protected Text _skinIsActiveText;
        [SerializeField] protected Text _bonusIsActiveText;
        [SerializeField] private Button _previewButton;
        [SerializeField] private Button _applySkinButton;
        [SerializeField] private Button _applyBonusButton;

        private string _baseSkinId;

        protected ISharedLogic _logic;
        protected IGuiManager _guiManager;
        protected IDataCenter _dataCenter;

        /// <summary>
        /// The definition is looked up by id on every access, so it needs Init to have set
        /// _baseSkinId and _logic first.
        /// </summary>
        private BaseSkinDef _def => _logic.Defs.baseSkins[_baseSkinId];

        public void Init(string skinId, ISharedLogic sharedLogic, IGuiManager guiManager, IDataCenter dataCenter)
        {
            _baseSkinId = skinId;
            _logic = sharedLogic;
            _guiManager = guiManager;
            _dataCenter = dataCenter;

            // The handlers are added here and removed in OnDestroy, so Init should run once per
            // instance; a second call would add them again.
            _logic.Data.self.baseSkin.activeSkinBonusChanged += ActiveSkinBonusChanged;
            _logic.Data.self.baseSkin.skinsProgress.ItemChanged += ItemChanged;

            UpdateData();
        }

        private void ActiveSkinBonusChanged(string skin)
        {
            UpdateData();
        }

        /// <summary>
        /// A change to any skin's progress redraws this card, because the key is not checked.
        /// </summary>
        private void ItemChanged(string key, int? value)
        {
            UpdateData();
        }

        public void UpdateData()
        {
            _nameText.text = _def.name.Localize();
            _skinIcon.SetLoadableSprite(_def.icon);

            bool unlocked = _logic.Queries.CheckBaseSkinAvailable(_baseSkinId);
            var notUnlocked = !unlocked;
            bool equip = _logic.Data.self.primaryLocation == _def.locationId;
            // With no bonus chosen at all, every skin without a perk counts as bonus-active; the
            // label below still stays hidden for those skins because it also needs a perk.
            bool bonusActivated = _logic.Data.self.baseSkin.activeSkinBonus == _baseSkinId || (_logic.Data.self.baseSkin.activeSkinBonus == null && _def.perk == null);

            _skinIsActiveText.gameObject.SetActive(equip && unlocked);
            _bonusIsActiveText.gameObject.SetActive(bonusActivated && unlocked && _def.perk != null);

            _progressBlock.SetActive(notUnlocked);

            if (_def.conditionDesc != null)
            {
                // count is read with .Value, so it has to be present on any skin that has a
                // condition description.
                var max = _def.count.Value;
                var left = _logic.Data.self.baseSkin.skinsProgress[_baseSkinId];
                if (notUnlocked)
                {
                    // The third argument is max minus the stored progress, except when they are
                    // equal, where max itself is passed: with max 10, progress 3 gives 7, while
                    // progress 10 gives 10 rather than 0.
                    _requirementsText.text = _def.conditionDesc.Localize(left, max, max == left ? max : (max - left));
                }
                else
                {
                    _requirementsText.text = "available".Localize();
                }

                if (notUnlocked)
                {
                    // The bar is filled only for locked skins, matching _progressBlock being shown
                    // only then.
                    _progressBar.SetCapacity(max);
                    _progressBar.SetValue(left);
                }
            }
            else
            {
                _requirementsText.text = "default".Localize();
            }

            _lockedBonus.gameObject.SetActive(_def.perk != null && notUnlocked);

            if (_def.perk != null)
            {
                // Only the first entry of the perk's effects is shown. Its value is treated as a
                // fraction and multiplied by 100, so 0.25 reads as 25, and the two parts swap
                // order for a right-to-left locale.
                var effectItem = _def.perk.effects.FirstOrDefault();
                _bonusText.text = string.Format(Locale.Current != null && Locale.Current.RTL ? "{1}% + {0}" : "{0} + {1} %", _def.perk.desc.Localize(), effectItem.Value.value * 100);
            }
            else
            {
                _bonusText.text = "no_bonus".Localize();
            }

            _previewButton.gameObject.SetActive(!equip);
            _applySkinButton.gameObject.SetActive(unlocked && !equip);
            _applyBonusButton.gameObject.SetActive(unlocked && _def.perk != null && !bonusActivated);

            // newAvailableSkins may be null, which is checked before Contains.
            if (_logic.Data.self.baseSkin.newAvailableSkins != null && _logic.Data.self.baseSkin.newAvailableSkins.Contains(_baseSkinId))
            {
                _backImage.gameObject.SetActive(true);
            }
        }

        public void OnPreviewClicked()
        {
            GameStateManager.BaseSkinPreview(_baseSkinId);
            _guiManager.CloseAllDialogs();
        }

        public void OnApplySkinClicked()
        {
            var dialog = _guiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog("change_skin_title".Localize(), "change_skin_question".Localize(_def.name.Localize()), "ok_button".Localize(), "cancel_button".Localize());
            dialog.OnYesCallback += () =>
            {
                _logic.Commands.SetActiveBaseSkin(_baseSkinId, () =>
                {
                    GameStateManager.ReturnHome(() =>
                    {
                        _guiManager.TryGetOrCreate<AchievementsDialog>().Init(AchievementsDialog.DialogTab.Skins);
                    });
                });
                // CloseAllDialogs runs right after SetActiveBaseSkin is issued, not inside its
                // callback.
                _guiManager.CloseAllDialogs();
            };
        }

        public void OnApplyBonusClicked()
        {
            var item = _def.perk.effects.FirstOrDefault();
            // This builds the same effect text as the bonus label, but always in left-to-right
            // order, and passes it into the question.
            var percent = _def.perk.desc.Localize() + " + " + (item.Value.value * 100) + " %";
            var dialog = _guiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog("change_skin_bonus_title".Localize(), "change_skin_bonus_question".Localize(percent), "ok_button".Localize(), "cancel_button".Localize());
            dialog.OnYesCallback += () =>
            {
                _logic.Commands.SetActiveSkinBonus(_baseSkinId, () =>
                {
                    // Unity's overloaded equality makes this false once the component is
                    // destroyed, so a callback that arrives after the card is gone skips
                    // UpdateData.
                    if (this != null)
                    {
                        UpdateData();
                    }
                });
            };
        }

        private void OnDestroy()
        {
            _logic.Data.self.baseSkin.activeSkinBonusChanged -= ActiveSkinBonusChanged;
            _logic.Data.self.baseSkin.skinsProgress.ItemChanged -= ItemChanged;
        }
    }
}
