/*
 * Unity component that wires serialized tab entries into a TabsManager keyed by array index. Awake
 * wakes every entry, registers each tab under its index, exposes the tab array and subscribes to
 * selection, so selecting tab i runs entry i's callback. It requires an AudioData component on the
 * same object and hands it to the tabs manager.
 */
using System.Linq;
using Rambo.Common.Tasks;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.Serialization;

namespace Rambo.Gui
{
    [RequireComponent(typeof(AudioData))]
    public class DialogTabsManager : MonoBehaviour
    {
        private readonly TabsManager<int> _tabsManager = new TabsManager<int>();
        
        /// <summary>
        /// This keeps data serialized under the former field name loadable.
        /// </summary>
        [FormerlySerializedAs("_tabCallbacks")]
        [SerializeField]
        private TabCallbackEntry[] _tabs;
        
        private void Awake()
        {
            _tabsManager.SetAudioData(GetComponent<AudioData>());

            foreach (var tab in _tabs)
            {
                tab.Awake();
            }

            // The key equals the array position, which OnTabSelected relies on to find the entry.
            var index = -1;
            while (++index < _tabs.Length)
            {
                _tabsManager.AddTab(index, _tabs[index].Tab);
            }

            Tabs = _tabs.Select(t => t.Tab).ToArray();

            // The handler is subscribed only after every tab has been added.
            _tabsManager.Selected += OnTabSelected;
        }

        private void OnTabSelected(int tabIndex)
        {
            _tabs[tabIndex].Handle();
        }

        /// <summary>
        /// With no argument, this selects the first tab.
        /// </summary>
        public void SelectTab(int tabIndx = 0)
        {
            _tabsManager.SelectTab(tabIndx);
        }

        public int SelectedTab
        {
            get { return _tabsManager.SelectedTab; }
        }

        public DialogTab[] Tabs { get; private set; }
    }
}
