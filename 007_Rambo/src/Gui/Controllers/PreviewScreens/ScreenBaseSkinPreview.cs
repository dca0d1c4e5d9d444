/*
 * Shows a preview screen for a base skin, reusing the shared preview layout: Start hides the
 * attack button, units header and reward containers and shows the skin layout instead. The view
 * model loads the skin definition in Init and then calls AllPropertiesChanged. That pushes
 * SkinAvailable, SkinName, Requirements and BackType through the bindings made in PrepareBindings
 * into the write-only view properties. Pressing the apply button asks for confirmation. On yes,
 * the view model makes the skin active and the home button's click handler runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Rambo.Tutorial;
using Rambo.Gui.Controllers.Elements;
using System.Linq.Expressions;
using Rambo.GlobalMap;
using Rambo.Models;
using Rambo.Services.ViewServices;
using Elravan.Gui;
using Elravan.Locale;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    [Resource("Gui/Preview/ScreenPreview")]
    public class ScreenBaseSkinPreview : ScreenPreview<ScreenBaseSkinPreviewViewModel>
    {
        [SerializeField] protected GameObject _skinLayout;
        [SerializeField] protected Text _skinName;
        [SerializeField] protected Button _applySkinButton;
        [SerializeField] protected GameObject _requirementsBlock;
        [SerializeField] protected Text _requirementsText;

        #region Properties
        /// <summary>
        /// Write-only binding target: true shows the apply button, and false hides it and shows the
        /// requirements block instead, so exactly one of the two is visible.
        /// </summary>
        private bool SkinAvailable
        {
            get { throw new NotSupportedException(); }
            set
            {
                _applySkinButton.gameObject.SetActive(value);
                _requirementsBlock.SetActive(!value);
            }
        }

        private string SkinName { get { throw new NotSupportedException(); } set { _skinName.text = value.ToUpperInvariant(); } }
        private string Requirements { get { throw new NotSupportedException(); } set { _requirementsText.text = value; } }

        private BackButtonType BackType
        {
            get { throw new NotSupportedException(); }
            // Besides the chosen back type, the home button gets an action that opens the
            // achievements dialog in front, on its skins tab.
            set
            {
                _homeButton.Init(value, () =>
                this.Use<IGuiManager>().TryGetOrCreate<AchievementsDialog>(DisplayMode.DialogAddFront)
                                .Init(AchievementsDialog.DialogTab.Skins));
            }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
            _attackButton.gameObject.SetActive(false);
            _unitsHeader.gameObject.SetActive(false);
            _rewardsContainer.gameObject.SetActive(false);
            _rewardItemsContainer.gameObject.SetActive(false);
            _skinLayout.SetActive(true);
        }

        #region Callbacks
        protected override void StartAttack()
        {
            ViewModel.TryAttack();
        }

        public void OnApplySkinButtonClicked()
        {
            var dialog = this.Use<IGuiManager>().ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog("change_skin_title".Localize(),
                            "change_skin_question".Localize(ViewModel.SkinName),
                            "ok_button".Localize(), "cancel_button".Localize());
            // Both handlers are added to the same callback and run in the order they were added,
            // so confirming applies the skin first and then runs the home button's click.
            dialog.OnYesCallback += ViewModel.ApplySkin;
            dialog.OnYesCallback += _homeButton.OnClick;
        }
        #endregion ~Callbacks

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => SkinAvailable, vm => vm.SkinAvailable);
            Bind(() => SkinName, vm => vm.SkinName);
            Bind(() => Requirements, vm => vm.Requirements);
            Bind(() => BackType, vm => vm.BackType);
        }

        /// <summary>
        /// Left empty, so no squads are drawn for a skin preview.
        /// </summary>
        protected override void DrawUnits(List<SquadElementParams> parameters)
        {
        }
    }

    public class ScreenBaseSkinPreviewViewModel : ScreenPreviewViewModel
    {
        private BaseSkinDef _skinDef;

        /// <summary>
        /// Static, so the id is shared by all instances of this view model; Reinit reloads the skin
        /// from it.
        /// </summary>
        private static string _baseSkinId;

        public ScreenBaseSkinPreviewViewModel(IViewModelFactory factory) : base(factory) { }

        public bool SkinAvailable { get { return Logic.Queries.CheckBaseSkinAvailable(_baseSkinId); } }
        public string SkinName { get { return _skinDef.name.Localize(); } }
        public string Requirements
        {
            get
            {
                // With no condition description, the requirements text is empty and no progress is
                // read.
                if (!DescriptionAvailable)
                    return "";

                var goal = _skinDef.count.Value;
                var current = SkinProgress;
                // Example: with a goal of 10 and progress of 3, left is 7; when progress equals
                // the goal, say 10 of 10, left is 10 rather than 0.
                var left = goal == current ? goal : goal - current;
                // The three numbers are each wrapped in a fixed colour tag and passed as format
                // arguments to the localized condition text.
                return _skinDef.conditionDesc.Localize(Colorize(current), Colorize(goal), Colorize(left));
            }
        }

        int SkinProgress
        {
            get { return Logic.Data.self.baseSkin.skinsProgress[_baseSkinId]; }
        }

        bool DescriptionAvailable { get { return _skinDef.conditionDesc != null; } }

        string Colorize(object s) { return "<color=#FED339>" + s + "</color>"; }

        public override void Reinit()
        {
            Init(_baseSkinId, BackType);
        }

        public void ApplySkin()
        {
            Logic.Commands.SetActiveBaseSkin(_baseSkinId);
        }

        public void Init(string baseSkinId, BackButtonType type)
        {
            // Marks the model as initialised and allows binding refreshes before the fields are
            // set; the AllPropertiesChanged call at the end then pushes every value once.
            ChangeProperty(() => IsInited, true);
            CanRefreshBindings = true;

            _baseSkinId = baseSkinId;
            BackType = type;
            // SkinName, Requirements and DescriptionAvailable all read this definition, so they
            // are only valid after Init.
            _skinDef = Logic.Defs.baseSkins[_baseSkinId];

            AllPropertiesChanged();
        }

        /// <summary>
        /// Attacking does nothing on a skin preview.
        /// </summary>
        public override void TryAttack()
        {
        }
    }
}
