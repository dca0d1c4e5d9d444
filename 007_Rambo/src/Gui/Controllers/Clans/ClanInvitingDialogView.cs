/*
 * Shows a dialog that invites the player to a clan. Bindings push the view model's invitations
 * flag, clan name, description and logo into UI widgets. The buttons close the dialog, open a clan
 * info dialog, or toggle the invitations setting. Previewing links the info dialog's close to
 * closing this one and sends a statistics event.
 */
using System;
using Elravan.Locale;
using Rambo.Gui.Controllers.Clans;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    [Resource("Gui/Clans/ClanInvitingDialog")]
    public class ClanInvitingDialogView : GuiView<ClanInvitingDialogViewModel>
    {
        [SerializeField] private Text _descriptionText;

        [SerializeField] private Text _clanNameText;
        [SerializeField] private ClanLogoRenderer _logoRenderer;
        /// <summary>
        /// Active while invitations are disabled; its state is always the inverse of the bound
        /// IsInvitationsEnabled value.
        /// </summary>
        [SerializeField] private GameObject _disableFlag;

        [Header("Buttons")]
        [SerializeField] private Button _closeButton;

        [SerializeField] private Button _previewButton;
        [SerializeField] private Button _disableToggle;

        /// <summary>
        /// These four properties are write-only sinks for the bindings in PrepareBindings: each
        /// setter pushes a view model value into a widget, and reading any of them throws.
        /// </summary>
        private bool IsInvitationsEnabled
        {
            get => throw new NotSupportedException();
            set { _disableFlag.SetActive(!value); }
        }

        private string ClanName
        {
            get => throw new NotSupportedException();
            set { _clanNameText.text = value; }
        }

        private LocalizedString Description
        {
            get => throw new NotSupportedException();
            set { _descriptionText.text = value; }
        }

        private ClanLogoData Logo
        {
            get => throw new NotSupportedException();
            // Unpacks the logo and the clan defs that the view model bundles together, and passes
            // them to the renderer.
            set { _logoRenderer.Init(value.Logo, value.ClanDef); }
        }

        /// <summary>
        /// Closing the clan info dialog opened by PreviewClan also closes this dialog.
        /// </summary>
        private void OnClanInfoDialogClosed(IView dialog)
        {
            Close();
        }

        private static void SendPreviewStatistic()
        {
            // If no event can be created, the click is simply not recorded.
            if(!StatisticSystem.TryCreateEvent(out ButtonClickEvent buttonClickEvent))
                return;
            
            buttonClickEvent.ReasonType = "ClanAutoInvite";
            buttonClickEvent.ReasonSubType = "ClanInvitingDialog";
            
            StatisticSystem.SendEvent(buttonClickEvent);
        }

        private void PreviewClan()
        {
            // With no clan data there is nothing to preview, so the dialog closes instead.
            if (ViewModel.ClanData == null)
            {
                Close();
                return;
            }

            ClanInfoDialog dialog = GuiManager.ShowDialog<ClanInfoDialog>();
            // Subscribed before Init so that closing the info dialog also closes this one.
            dialog.CloseHandler += OnClanInfoDialogClosed;
            dialog.Init(ViewModel.ClanData);
            dialog.FoldoutRequest();
            
            SendPreviewStatistic();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => IsInvitationsEnabled, vm => vm.IsInvitationsEnabled);
            Bind(() => ClanName, vm => vm.ClanName);
            Bind(() => Description, vm => vm.Description);
            Bind(() => Logo, vm => vm.Logo);
        }

        protected override void Start()
        {
            base.Start();

            _closeButton.onClick.AddListener(Close);
            _previewButton.onClick.AddListener(PreviewClan);
            // ViewModel must already be non-null when Start runs, because its method is captured
            // here as the toggle's listener.
            _disableToggle.onClick.AddListener(ViewModel.SwitchInvitationsEnableState);
        }
    }
}
