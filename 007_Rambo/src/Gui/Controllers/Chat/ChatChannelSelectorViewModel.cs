/*
 * Builds the chat window's tabs, keyed by channel. OnContainerSet fills the map with a country
 * factory and a clan factory. The tab manager then reads them for its tabs, uses the current chat
 * channel to pick the first one, and switches to a tab by channel when SelectChat asks.
 */
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Chat;
using Rambo.Gui.Tabs;

namespace Rambo.Gui.Controllers.Chat
{
    class ChatChannelSelectorViewModel : TabsManagerViewModel
    {
        /// <summary>
        /// It is filled in OnContainerSet, so the tab lookups below find nothing before that call.
        /// </summary>
        private readonly IDictionary<ChatChannel, TabViewModelsFactory> _tabFactories = new Dictionary<ChatChannel, TabViewModelsFactory>();

        public ChatChannelSelectorViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// A channel that has no factory gives a null initial tab.
        /// </summary>
        protected override IViewModel InitialTab { get { return GetTab(DataCenter.Chat.CurrentChannel); } }

        private TabViewModelsFactory CreateTabFactory<TTabViewModel, TBodyViewModel>()
            where TTabViewModel : ChatTabViewModel where TBodyViewModel : ChatChannelViewModel
        {
            // The creation methods themselves are passed in, and TabViewModelsFactory decides when
            // to build the tab and body models.
            return new TabViewModelsFactory(CreateChildViewModel<TTabViewModel>, CreateChildViewModel<TBodyViewModel>);
        }

        private IViewModel GetTab(ChatChannel channel)
        {
            TabViewModelsFactory factory;
            return _tabFactories.TryGetValue(channel, out factory) ? factory.TabViewModel : null;
        }

        protected override IEnumerable<TabViewModelsFactory> CreateTabsFactories()
        {
            return _tabFactories.Values;
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            // These run after base.OnContainerSet, so the map is empty during the base call.
            _tabFactories[ChatChannel.Country] = CreateTabFactory<CountryChatTabViewModel, CountryChatChannelViewModel>();
            _tabFactories[ChatChannel.Clan] = CreateTabFactory<ClanChatTabViewModel, ClanChatChannelViewModel>();
        }

        public void SelectChat(ChatChannel chatId)
        {
            // chatId must be Country or Clan, the only keys added above. For any other key, the
            // dictionary indexer throws KeyNotFoundException.
            if (_tabFactories[chatId] == null)
            {
                return;
            }

            SelectTab(_tabFactories[chatId].TabViewModel);
        }
    }
}
