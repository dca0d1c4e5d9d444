/*
 * Builds the header part of an inbox message: a title, an optional date period, the description
 * text and an image. InboxMessageDataProvider adapts a raw game-data message and prefers non-null
 * override values. InboxTopViewModel holds that message and the period and formats them.
 * InboxTopView binds those values to text fields and, once the image has loaded, scrolls its text
 * back to the top.
 */
using UnityEngine;
using UnityEngine.UI;
using Rambo.Utils;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Inbox
{
    public class InboxMessageDataProvider : IInboxMessage
    {
        private readonly lanvetor.rambo.gameData.InboxMessage message;
        private readonly lanvetor.rambo.gameData.InboxMessageOverrides messageOverrides;

        public InboxMessageDataProvider(lanvetor.rambo.gameData.InboxMessage message, lanvetor.rambo.gameData.InboxMessageOverrides messageOverrides = null)
        {
            this.message = message;
            this.messageOverrides = messageOverrides;
        }

        public LocalizedString Title
        {
            get
            {
                return GetFromOverrides(overrides => overrides.title, message.title).Localize();
            }
        }

        public LocalizedString Description
        {
            get
            {
                return GetFromOverrides(overrides => overrides.description, message.description).Localize();
            }
        }

        /// <summary>
        /// Unlike the other fields, the icon link is always read from the base message and ignores
        /// overrides.
        /// </summary>
        public string IconUrl
        {
            get { return message.iconUrl; }
        }

        public string IconAsset
        {
            get { return GetFromOverrides(overrides => overrides.iconAsset, message.iconAsset); }
        }

        /// <summary>
        /// Returns the override value only when an override object exists and the selected field is
        /// non-null. For example, a null overrides.title falls back to message.title.
        /// </summary>
        private T GetFromOverrides<T>(System.Func<lanvetor.rambo.gameData.InboxMessageOverrides, T> selector, T defaultValue)
        {
            if (messageOverrides == null)
                return defaultValue;

            var value = selector(messageOverrides);
            return value != null ? value : defaultValue;
        }
    }
}

namespace Rambo.Gui.Controllers.Inbox
{
    [Resource("Gui/InboxWindow/InboxTopView")]
    class InboxTopView : GuiView<InboxTopViewModel>
    {
        [SerializeField] private Text _title;
        [SerializeField] private GameObject _periodObject;
        [SerializeField] private Text _periodValue;
        [SerializeField] private Text _bodyText;
        [SerializeField] private Image _image;
        [SerializeField] private ScrollRect _scrollRect;

        public string Title
        {
            get { return _title.text; }
            set
            {
                _title.text = value;
            }
        }

        public string PeriodValue
        {
            get { return _periodValue.text; }
            set
            {
                _periodValue.text = value;
            }
        }

        public string Text
        {
            get { return _bodyText.text; }
            set
            {
                _bodyText.text = value;
            }
        }
            
        public bool HasPeriod
        {
            get { return _periodObject.activeSelf; }
            set
            {
                _periodObject.SetActive(value);
            }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Title, vm => vm.Title);
            Bind(() => PeriodValue, vm => vm.PeriodValue);
            Bind(() => Text, vm => vm.Text);
            Bind(() => HasPeriod, vm => vm.HasPeriod);
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // The callback can arrive after this view is destroyed; Unity's overloaded null check
            // on this guards the coroutine start.
            ViewModel.TryLoadImage(_image, () =>
            {
                if (this != null && gameObject != null)
                    StartCoroutine(ScrollUp());
            });
        }

        public System.Collections.IEnumerator ScrollUp()
        {
            // Waits until the end of the frame so the scroll content has its final layout before
            // the position is set; a value of 1 is the top.
            yield return new UnityEngine.WaitForEndOfFrame();
            _scrollRect.verticalNormalizedPosition = 1;
        }
    }

    class InboxTopViewModel : ViewModelBase
    {
        private long? _periodStart;
        private long? _periodEnd;
        
        public InboxTopViewModel(IViewModelFactory factory) : base(factory)
        {
        }
        
        public bool HasPeriod
        {
            // A period is shown only when both bounds were passed to Init. A single bound gives no
            // period and an empty PeriodValue.
            get { return _periodStart.HasValue && _periodEnd.HasValue; }
        }

        public string PeriodValue
        {
            get
            {
                return HasPeriod ? Converter.GetDatePeriodText(_periodStart.Value, _periodEnd.Value) : string.Empty;
            }
        }

        public string Text
        {
            get { return '\n' + Message.Description; }
        }

        public IInboxMessage Message { get; private set; }

        /// <summary>
        /// Replaces the message and both bounds together, so calling it again without bounds clears
        /// an earlier period.
        /// </summary>
        public void Init(IInboxMessage message, long? periodStart = null, long? periodEnd = null)
        {
            Message = message;
            _periodStart = periodStart;
            _periodEnd = periodEnd;
        }

        public void Init(lanvetor.rambo.gameData.InboxMessage message, long? periodStart = null, long? periodEnd = null)
        {
            // Wraps a raw game-data message in a provider without overrides, so title, description
            // and icon come straight from the message.
            Init(new InboxMessageDataProvider(message), periodStart, periodEnd);
        }

        public string Title
        {
            get { return Message.Title.ToUpperInvariant(); }
        }

        public void TryLoadImage(Image image, System.Action callback = null)
        {
            // Delegates to the inbox model and passes along the optional callback that
            // InboxTopView uses to scroll after loading.
            DataCenter.InboxModel.TryLoadSpriteToImage(Message, image, callback);
        }
    }
}
