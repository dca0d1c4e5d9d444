/*
 * Shows one reward entry (icon, count, frame, shine, additional-reward mark and lock) by binding
 * private setter-only properties to a RewardViewModel. PrepareBindings links each view model value
 * to a setter, and each setter pushes the value into its widget. OnCreate wires an optional
 * tooltip that builds its content from the view model on demand, and OnDispose releases the icon
 * before the base cleanup.
 */
using System;
using Elravan.Locale;
using Rambo.Gui.Tooltips;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The same view class is registered for three prefab resources, distinguished by the second
    /// argument.
    /// </summary>
    [Resource("Gui/Competition/Reward", 0)]
    [Resource("Gui/Competition/ResourcesReward", 1)]
    [Resource("Gui/Competition/RewardReturn", 2)]
    public class RewardView : RewardView<RewardViewModel> { }

    public abstract class RewardView<T>
        : GuiView<T>
        where T : RewardViewModel
    {
        [SerializeField]
        private Icon _icon;

        [SerializeField]
        private GameObject _counter;

        [SerializeField]
        private Text _countText;

        [SerializeField]
        private TooltipButton _tooltipButton;

        [SerializeField]
        private string _countFormat = "{0}";

        [SerializeField]
        private GameObject _frame;

        [SerializeField]
        private GameObject _shine;

		[SerializeField]
		private GameObject _additionalMark;

		[SerializeField]
		private GameObject _lockIcon;

        /// <summary>
        /// The count is digit-split by Formatter.SplitNumber and then put into _countFormat. With
        /// the default "{0}" the label shows only the split number.
        /// </summary>
        private int Count
        {
            get { return default(int); }
            set
            {
                var formattedCount = Formatter.SplitNumber(value);
                _countText.text = string.Format(_countFormat, formattedCount);
            }
        }

        private string Icon
        {
            get { return default(string); }
            set { _icon.Load(value); }
        }

        /// <summary>
        /// Counter, frame, shine and additional mark are optional objects, so each setter does
        /// nothing when its object is unassigned. _countText, _icon and _lockIcon have no such
        /// check and must be assigned.
        /// </summary>
        private bool CounterVisible
        {
            get { return default(bool); }
            set
            {
                if (_counter != null)
                {
                    _counter.SetActive(value);
                }
            }
        }

        private bool ShowFrame
        {
            get { return default(bool); }
            set
            {
                if (_frame != null)
                {
                    _frame.SetActive(value);
                }
            }
        }

        private bool ShowShine
        {
            get { return default(bool); }
            set
            {
                if (_shine != null)
                {
                    _shine.SetActive(value);
                }
            }
        }

        private bool IsAdditional
        {
            get { return default(bool); }
            set
            {
                if (_additionalMark != null)
                {
                    _additionalMark.SetActive(value);
                }
            }
        }

        /// <summary>
        /// An unavailable reward gets a desaturated icon and a visible lock. Available rewards
        /// restore full color and hide the lock.
        /// </summary>
        private bool IsAvailable
        {
            get { return default(bool); }
            set
            {
                _icon.Desaturate(!value, this, false);
                _lockIcon.SetActive(!value);
            }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Icon, vm => vm.Icon);
            Bind(() => Count, vm => vm.Count);
            Bind(() => CounterVisible, vm => vm.CounterVisible);
            // The view's frame follows the view model's ShowBorder.
            Bind(() => ShowFrame, vm => vm.ShowBorder);
            Bind(() => ShowShine, vm => vm.ShowShine);
            Bind(() => IsAdditional, vm => vm.IsAdditional);
            Bind(() => IsAvailable, vm => vm.IsAvailable);
        }

        /// <summary>
        /// The icon is disposed before base.OnDispose runs.
        /// </summary>
        protected override void OnDispose()
        {
            _icon.Dispose();
            base.OnDispose();
        }

        public override void OnCreate()
        {
            base.OnCreate();

            if (_tooltipButton != null)
            {
                // The lambda reads ViewModel when the tooltip is opened, not here, so it uses
                // whatever view model is bound at that moment.
                _tooltipButton.Setup<RewardTooltipContent>(() => ViewModel.CreateTooltip());
            }
        }
    }
}
