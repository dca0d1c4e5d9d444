using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Shows one personal message of the server at the start; OK marks it read and closes.
    /// </summary>
    [Resource("Gui/PersonalNotificationDialog")]
    public class PersonalNotificationView : GuiView<PersonalNotificationViewModel>
    {
        [SerializeField] private Text _messageText = null;
        [SerializeField] private Button _okButton = null;

        private string MessageText
        {
            get => default;
            set => _messageText.text = value;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            _okButton.onClick.AddListener(ViewModel.MarkAsRead);
            _okButton.onClick.AddListener(Close);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => MessageText, vm => vm.MessageText);
        }
    }
}
