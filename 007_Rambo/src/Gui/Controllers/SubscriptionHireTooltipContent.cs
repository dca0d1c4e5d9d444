/*
 * Tooltip content that shows a VIP club promo text and a join button, bound from
 * SubscriptionHireTooltipViewModel. The label properties are write-only binding targets whose
 * getters throw.
 */
using System;
using Elravan.Locale;
using Rambo.Gui.Tooltips;
using Rambo.Gui.Controllers.SubscriptionWindow;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/SubscriptionHireTooltip")]
    public class SubscriptionHireTooltipContent : TooltipContentBase<SubscriptionHireTooltipViewModel>
    {
        [SerializeField] private Text _text;
        [SerializeField] private Button _joinVipClubButton;
        [SerializeField] private Text _joinVipClubButtonText;

        private LocalizedString JoinVipClubText
        {
            get { throw new NotSupportedException(); }
            set { _text.text = value; }
        }

        private LocalizedString JoinVipClubButtonText
        {
            get { throw new NotSupportedException(); }
            set { _joinVipClubButtonText.text = value; }
        }

        public override void OnCreate()
        {
            base.OnCreate();

            _joinVipClubButton.onClick.AddListener(ShowSubscriptionWindow);
        }

        private void ShowSubscriptionWindow()
        {
            // Closes this tooltip first, then asks GuiManager to close all dialogs, and only then
            // opens the subscription window.
            Close();
            GuiManager.CloseAllDialogs();
            GuiManager.ShowDialog<SubscriptionWindowView>();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => JoinVipClubText, vm => vm.JoinVipClubText);
            Bind(() => JoinVipClubButtonText, vm => vm.JoinVipClubButtonText);
        }
    }
}
