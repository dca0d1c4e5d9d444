/*
 * Shows a hero's skill slot in the boost dialog. It adds a choose button and a row of stars to the
 * shared slot view. The State setter first lets the base class draw the slot, then shows or hides
 * the button. StarCount is bound from SkillSlotOnHeroViewModel, and it rebuilds the stars each
 * time it is set. Init stores the callback that a button click invokes, and OnDispose releases it.
 */
using System;
using System.Linq.Expressions;
using Rambo.Extension;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/Heroes/HeroBoostDialogSkillSlotView")]
    public class HeroBoostDialogSkillSlotView : SkillSlotItemView<SkillSlotOnHeroViewModel>
    {
        [Header("Stars")]
        [SerializeField] private AnimatedHeroStars _stars;
        [SerializeField] private GameObject _starsContainer;

        [Header("Choose button settings")]
        [SerializeField] private Text        _buttonText;
        [SerializeField] private Button      _chooseButton;
        [SerializeField] private GameObject  _buttonParent;
        [SerializeField] private Material    _glowMaterial;
        /// <summary>
        /// Callback set by Init; it stays null until Init runs, and a click does nothing before
        /// then.
        /// </summary>
        private Action                       _onChooseClick;
        /// <summary>
        /// Last value given to StarCount, kept even when the star references are not assigned.
        /// </summary>
        private int                          _starCount;

        public override void OnCreate()
        {
            base.OnCreate();
            // Registered once at creation, so repeated Init calls only swap the callback without
            // adding listeners.
            _chooseButton.onClick.AddListener(OnChooseButtonClick);
        }

        public override SkillSlotItemViewModel.SkillSlotState State
        {
            get { return base.State; }
            set
            {
                base.State = value;
                // Button shows for empty slots and filled slots and hides only for Locked without
                // HasSkill; e.g. Empty (0) shows it, Locked hides it.
                _buttonParent.SetActive(value.HasFlag(SkillSlotItemViewModel.SkillSlotState.HasSkill) ||
                                        !value.HasFlag(SkillSlotItemViewModel.SkillSlotState.Locked));
            }
        }

        public int StarCount
        {
            get { return _starCount; }
            set
            {
                _starCount = value;
                // With either star reference unassigned the value is stored but nothing is drawn.
                if (_stars != null && _starsContainer != null)
                {
                    // Clearing first stops stars from a previous value staying on screen when the
                    // count changes.
                    _stars.Clear();
                    if (value <= 0)
                    {
                        _starsContainer.SetActive(false);
                    }
                    else
                    {
                        _starsContainer.SetActive(true);
                        _stars.Init(value, TextAnchor.MiddleCenter);
                    }
                }
            }
        }

        public void Init(Action onChooseClick)
        {
            _onChooseClick = onChooseClick;
        }

        public void OnChooseButtonClick()
        {
            if (_onChooseClick != null && _onChooseClick != null)
            {
                _onChooseClick();
            }
        }

        public void GlowButton()
        {
            // Replaces the button image's material; nothing shown here sets it back.
            _chooseButton.GetComponent<Image>().material = _glowMaterial;
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            // Adds the star count to the bindings the base class prepares.
            Bind<int>(() => StarCount, vm => vm.StarCount);
        }

        protected override void OnDispose()
        {
            // Dropped before base disposal so the view keeps no reference to the caller's
            // delegate.
            _onChooseClick = null;
            base.OnDispose();
        }
    }
}
