/*
 * Hosts the subscription window as a tab manager. It uses a tier tab view for each tab and a tier
 * body view for the content. The close button is wired in Awake. In Start, if the view model
 * reports the window unavailable, the window shows an alert, hides immediately and closes.
 */
using Elravan.Locale;
using Rambo.Common.Memento;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    [Resource("Gui/Subscription/SubscriptionWindow")]
    class SubscriptionWindowView : TabsManagerView<SubscriptionWindowViewModel>
    {
        [SerializeField] private Button _closeButton;
        
        protected override void RegisterTabs()
        {
            RegisterTabView<SubscriptionTierTabView>();
            RegisterBodyView<SubscriptionTierView>();
        }
        
        private void Awake()
        {
            _closeButton.onClick.AddListener(Close);
        }

        protected override void Start()
        {
            base.Start();
            // The check runs after base.Start, so the view model is bound before IsAvailable is
            // read.
            if(!ViewModel.IsAvailable)
            {
                GuiManager.ShowAlert("subscription_window_not_available_alert".Localize());
                Hide(true);
                Close();
            }
        }
    }
    
    /// <summary>
    /// Stores only a tier number as the window's saved state.
    /// </summary>
    class SubscriptionWindowViewMemento : IMemento
    {
        public readonly int _tier;

        public SubscriptionWindowViewMemento(int tier)
        {
            _tier = tier;
        }
    }
}
