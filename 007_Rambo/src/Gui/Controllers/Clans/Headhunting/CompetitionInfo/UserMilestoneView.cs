/*
 * Draws one milestone marker on the headhunting progress line. It shows the point value and
 * switches colour, chest sprite, red line, bezel and glow between three inspector presets, one for
 * each milestone state. Both values arrive through bindings to MilestoneViewModel. Clicking any
 * chest button opens the milestone info dialog for that chest.
 */
using System;
using System.Collections.Generic;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
    [Resource("Gui/ClanHeadhunting/UserMilestoneView")]
    public class UserMilestoneView : MilestoneView
    {
        /// <summary>
        /// Look of a milestone in one progress state, set in the inspector; one instance is used
        /// for each state.
        /// </summary>
        [Serializable]
        private class MilestoneParameters
        {
            [SerializeField] 
            public Color TextColor;
            [SerializeField] 
            public Sprite ChestSprite;
            [SerializeField] 
            public bool RedLineVisible;
            [SerializeField] 
            public bool ChestVisible;
            [SerializeField] 
            public bool MilestoneBezelVisible;
            [SerializeField] 
            public bool Glow;
        }


        [SerializeField] private Text               _pointsText;
        [SerializeField] private Image              _chestImage;
        [SerializeField] private GameObject         _chest;
        [SerializeField] private Image              _redLine;
        [SerializeField] private Image              _milestoneBezel;
        [SerializeField] private Image              _glow;

        [SerializeField] private MilestoneParameters _passedParameters;
        [SerializeField] private MilestoneParameters _openedParameters;
        [SerializeField] private MilestoneParameters _closedParameters;

        [SerializeField] private Button[]           _chestButtons;


        /// <summary>
        /// Filled in OnCreate. Until then, setting MilestoneProgress would throw a missing-key
        /// error.
        /// </summary>
        private Dictionary<MilestoneViewModel.MilestoneProgress, MilestoneParameters> _parameters = 
            new Dictionary<MilestoneViewModel.MilestoneProgress, MilestoneParameters>();

        private MilestoneViewModel.MilestoneProgress _milestoneProgress;
        private int _points;

        private MilestoneViewModel.MilestoneProgress MilestoneProgress
        {
            get
            {
                return _milestoneProgress;
            }
            // Applies every field of the matching preset at once. SetNativeSize resizes the image
            // to the new sprite.
            set
            {
                _milestoneProgress = value;
                _pointsText.color = _parameters[value].TextColor;
                _chestImage.sprite = _parameters[value].ChestSprite;
                _chestImage.SetNativeSize();
                _chest.SetActive(_parameters[value].ChestVisible);
                _redLine.enabled = _parameters[value].RedLineVisible;
                _milestoneBezel.enabled = _parameters[value].MilestoneBezelVisible;
                _glow.enabled = _parameters[value].Glow;
            }
        }

        private int Points
        {
            get
            {
                return _points;
            }
            set
            {
                _points = value;
                _pointsText.text = value.ToString();
            }
        }

        public override void OnCreate()
        {
            base.OnCreate();
 
            // Maps each enum value to its preset. Adding a state to the enum needs a matching
            // entry here.
            _parameters.Add(MilestoneViewModel.MilestoneProgress.ChestOpened, _openedParameters);
            _parameters.Add(MilestoneViewModel.MilestoneProgress.ChestClosed, _closedParameters);
            _parameters.Add(MilestoneViewModel.MilestoneProgress.Passed, _passedParameters);

            // Every chest button in the array opens the same info dialog.
            _chestButtons.ForEach(button => button.onClick.AddListener(OpenChestInfo));
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            this.Bind(() => Points, vm => vm.Points);
            this.Bind(() => MilestoneProgress, vm => vm.CurrrentMilestoneProgress);
        }

        /// <summary>
        /// The info view model is a child of this milestone's view model and carries the chest
        /// index found by point value.
        /// </summary>
        private void OpenChestInfo()
        {
            IGuiManager guiManager = this.Use<IGuiManager>();
            
            MilestoneInfoViewModel infoViewModel = ViewModel.GetInfoViewModel();

            guiManager.ShowDialog<MilestoneInfoView>(true, false, infoViewModel);
        }
    }
}
