/*
 * Shows the in-game dialog that asks the player about ad tracking (IDFA). Init attaches the dialog
 * to the static canvas, resets its placement and reports that the window opened. OnCreate wires
 * each button first to the view model and then to Close. PrepareBindings links the title, terms,
 * button labels and character image to view-model values. A StaticCanvas must exist in the scene
 * when Init runs, and ViewModel must be set before OnCreate.
 */
using Elravan.Locale;
using Rambo.Locales;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.AppleIDFA
{
    [Resource("Gui/IDFADialog")]
    public class AppleIDFAView : GuiView<AppleIDFAViewModel>
    {
        [SerializeField]
        private Button _acceptButton;
        [SerializeField]
        private Button _deniedButton;

        [SerializeField]
        private Image characterImage;
        [SerializeField]
        private Text  _titleText;
        [SerializeField]
        private BidirectionalText _termsText;
        [SerializeField]
        private Text  _acceptText;
        [SerializeField]
        private Text  _deniedText;

        /// <summary>
        /// Holds the last sprite name set, because the Image only receives it through
        /// SetLoadableSprite and cannot hand it back.
        /// </summary>
        private string _characterSprite;

        public void Init()
        {
            // FindObjectOfType returns null when no StaticCanvas is active, and reading .transform
            // then throws.
            this.transform.SetParent(FindObjectOfType<Canvases.StaticCanvas>().transform);

            var rectTransform = this.RectTransform();
            rectTransform.transform.localPosition = Vector3.zero;
            rectTransform.transform.localScale    = Vector3.one;
            // With both offsets at zero, the rect's edges sit exactly on its anchors, so stretched
            // anchors make the dialog fill the canvas.
            rectTransform.offsetMax               = Vector2.zero;
            rectTransform.offsetMin               = Vector2.zero;
            rectTransform.transform.localRotation = Quaternion.identity;
            
            OpenWindowEvent pairEvent;

            // The opening is reported only when the statistics system hands out an event;
            // otherwise nothing is sent.
            if (StatisticSystem.TryCreateEvent(out pairEvent))
            {
                pairEvent.ReasonType    = "idfaPromo";
                pairEvent.ReasonSubType = IDFAWindowType.idfaCustom.ToString();
                StatisticSystem.SendEvent(pairEvent);
            }
        }

        public string TitleText
        {
            get => _titleText.text;
            set => _titleText.text = value;
        }

        public string TermsText
        {
            get => _termsText.text;
            set => _termsText.text = value;
        }

        /// <summary>
        /// This property is private, but PrepareBindings still binds it, and its setter passes the
        /// name straight to the image.
        /// </summary>
        private string CharacterSprite
        {
            get => _characterSprite;
            set
            {
                _characterSprite = value;
                characterImage.SetLoadableSprite(value);
            }
        }

        public string AcceptText
        {
            get => _acceptText.text;
            set => _acceptText.text = value;
        }
        public string DeniedText
        {
            get => _deniedText.text;
            set => _deniedText.text = value;
        }
        
        public override void OnCreate()
        {
            base.OnCreate();
            
            _acceptButton.onClick.AddListener(ViewModel.Accept);
            _deniedButton.onClick.AddListener(ViewModel.Denied);
            
            // Close is added after the view-model handlers, so each button registers the player's
            // choice ahead of closing the dialog.
            _acceptButton.onClick.AddListener(Close);
            _deniedButton.onClick.AddListener(Close);
            
            // Right alignment applies only to the terms text; the title and button labels keep
            // their prefab alignment.
            if(ViewModel.IsArabic())
                _termsText.alignment = TextAnchor.MiddleRight;
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => TitleText, vm => vm.TitleText);
            Bind(() => TermsText, vm => vm.TermsText);
            Bind(() => AcceptText, vm => vm.AcceptText);
            Bind(() => DeniedText, vm => vm.DeniedText);
            Bind(() => CharacterSprite, vm => vm.CharacterSprite);
        }
    }
}
