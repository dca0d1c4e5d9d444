/*
 * Unity view for one highlighted reward tile in a pooled scroller. Init stores the tile's position
 * in the scroller source, hands the reward to the view model, and desaturates the image when the
 * reward is unavailable at its tier. Clicking an available reward saves the subscription window's
 * state, opens the hero presentation screen, and on closing that screen reopens the window
 * restored from the saved state. Clicking an unavailable reward switches the enclosing window to
 * the reward's minimum tier. The click listener is reattached whenever the sprite binding is set
 * and is removed in Deinit.
 */
using System;
using System.Linq.Expressions;
using Rambo.Common.Pool;
using Elravan.Gui;
using Rambo.Scrollers;
using Rambo.Services.ModelServices;
using Rambo.Utils.GuiEffect;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    [Resource("Gui/Subscription/SubscriptionHighlightedRewardView")]
    class SubscriptionHighlightedRewardView : GuiView<SubscriptionHighlightedRewardViewModel>, IScrollerItem<HighlightedReward>
    {
        [SerializeField]
        private Image _image;
        [SerializeField]
        private Text _text;
        [SerializeField]
        private Button _button;
        public int SourceIndex { get; private set; }
        /// <summary>
        /// Raised by ReturnToPool so the owning pool can take this instance back; it is cleared on
        /// dispose.
        /// </summary>
        public event Action<IPoolableObject> ReadyToReturnToPool;

        public void Init(HighlightedReward source, int sourceIndex)
        {
            SourceIndex = sourceIndex;
            ViewModel.SetSource(source);

            // Runs after SetSource, because Available depends on the MinAvailabilityTier computed
            // there.
            Rambo.Utils.GuiEffect.GuiEffect.DesaturateEnable(!ViewModel.Available, _image.gameObject, this);
        }

        public void ReturnToPool()
        {
            if (ReadyToReturnToPool != null)
            {
                ReadyToReturnToPool.Invoke(this);
            }
        }

        public void Deinit()
        {
            _button.onClick.RemoveAllListeners();
        }

        public void OnHeroItemClicked()
        {
            IGuiManager guiManager = GuiManager;
            // The enclosing subscription window is found in the parent hierarchy, and both
            // branches use its view model.
            var topWindow = GetComponentInParent<SubscriptionWindowView>();
            if (ViewModel.Available)
            {
                // The memento is taken before the hero screen is shown and is captured by the
                // close callback.
                SubscriptionWindowViewMemento memento = topWindow.ViewModel.CreateMemento();
                ScreenHeroPresentation heroScreen = guiManager.ShowScreen<ScreenHeroPresentation>();

                heroScreen.CloseCallback += () =>
                    {
                        // The reopened window is a new dialog, so the saved memento is applied to
                        // restore its earlier state.
                        SubscriptionWindowView window = guiManager.ShowDialog<SubscriptionWindowView>(true, false);
                        window.ViewModel.SetMemento(memento);
                    };

                heroScreen.Init(ViewModel.Source.Def.item.rentableHeroDefId);
            }
            else
            {
                topWindow.ViewModel.SelectTier(ViewModel.MinAvailabilityTier);
            }
        }

        #region GuiView<VM>
        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => HeroSpriteName, vm => vm.HeroSpriteName);
            Bind(() => ItemText, vm => vm.ItemText);
        }
        #endregion

        protected override void OnDispose()
        {
            base.OnDispose();
            ReadyToReturnToPool = null;
        }

        private string HeroSpriteName
        {
            get { throw new System.NotSupportedException(); }
            set
            {
                // A null or empty name clears the sprite instead of loading one.
                if (string.IsNullOrEmpty(value))
                {
                    _image.sprite = null;
                }
                else
                {
                    _image.SetLoadableSprite(value);
                }
				// Removing before adding keeps exactly one click listener, even though this setter
				// runs on every rebind.
				_button.onClick.RemoveAllListeners();
				_button.onClick.AddListener(OnHeroItemClicked);
            }
        }

        private Elravan.Locale.LocalizedString ItemText
        {
            get { throw new System.NotSupportedException(); }
            set { _text.text = value; }
        }

        public float Alpha
        {
            get { return CanvasGroup.alpha; }
            set { CanvasGroup.alpha = value; }
        }
    }
}
