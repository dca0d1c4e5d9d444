/*
 * Displays one NPC chain reward inside a wrapper that can mark it as an additional reward and lock
 * it. The IsAdditional and IsAvailable properties are bound to the view model, so they are updated
 * through bindings rather than set directly. While unavailable, the lock icon shows and the reward
 * container is desaturated. The tooltip content is requested from the view model when the tooltip
 * is opened.
 */
using System.Linq.Expressions;
using Rambo.Gui.Tooltips;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
    [Rambo.Resource("Gui/NpcChain/AdditionalRewardWrapper")]
    public class AdditionalRewardWrapper : GuiView<AdditionalRewardWrapperViewModel>
    {
        [SerializeField]
        private TooltipButton _tooltipButton;

        [SerializeField]
        private Transform rewardContainer;

        [SerializeField]
        private GameObject _additionalMark;

        [SerializeField]
        private Image _lockIcon;

        /// <summary>
        /// The visible state of the mark object serves as the stored value, so no separate field is
        /// kept.
        /// </summary>
        private bool IsAdditional
        {
            get => _additionalMark.activeSelf;
            set => _additionalMark.SetActive(value);
        }

        private bool IsAvailable
        {
            get => !_lockIcon.enabled;
            set
            {
                _lockIcon.enabled = !value;
                // Availability drives two things together: the lock icon is shown and the reward
                // container is greyed out whenever the reward is unavailable.
                GuiEffect.DesaturateEnable(!value, rewardContainer.gameObject, this);
            }
        }

        public Transform RewardContainer => rewardContainer;

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => IsAdditional, vm => vm.IsAdditional);
            Bind(() => IsAvailable, vm => vm.IsAvailable);
        }

        public override void OnCreate()
        {
            base.OnCreate();

            _tooltipButton.Setup<RewardTooltipContent>(() => ViewModel.CreateTooltip());
        }
    }
}
