/*
 * Tracks tab views keyed by their data and keeps one of them selected. AddTab stores a view,
 * deselects it and subscribes to its Selected event. When a tab reports selection, OnTabSelected
 * records it, deselects the others, plays a switch sound and raises Selected. SelectTab only asks
 * the tab view to select itself; the state changes when the view raises its event.
 */
using System;
using System.Collections.Generic;
using Elravan.Audio;
using Rambo.Common.Tasks;
using Rambo.Gui.Tabs;
using UnityEngine;

namespace Rambo.Gui
{
    class TabsManager<TTabData> : ITabsManager<TTabData>
    {
        AudioData _audioData;

        /// <summary>
        /// Makes the first selection count as a change even when its data equals the default
        /// SelectedTab, such as null.
        /// </summary>
        bool _everSelected;
        readonly Dictionary<TTabData, ITab> _tabs = new Dictionary<TTabData, ITab>();

        public void SetAudioData(AudioData audioData)
        {
            _audioData = audioData;
        }

        IEqualityComparer<TTabData> Comparer
        {
            get { return _tabs.Comparer; }
        }

        public void AddTab(TTabData data, ITab tab)
        {
            // Adding data that is already a key replaces the stored tab view for it.
            _tabs[data] = tab;
            tab.Deselect();
            tab.Selected += () => OnTabSelected(data);
        }

        public void RemoveTab(TTabData data)
        {
            // The dictionary indexer throws KeyNotFoundException for data that was never added.
            _tabs[data].Close();
            _tabs.Remove(data);
        }

        void OnTabSelected(TTabData selectedTab)
        {
            var tabChanged = !_everSelected || !Comparer.Equals(selectedTab, SelectedTab);
            // Clicking the tab that is already selected does nothing unless that tab is
            // reselectable.
            if (!_tabs[selectedTab].IsReselectable && !tabChanged)
                return;

            _everSelected = true;
            
            SelectedTab = selectedTab;
            DeselectOtherTabs();
            PlaySwitchSound();

            if (Selected != null)
                Selected(selectedTab);
        }

        void DeselectOtherTabs()
        {
            foreach (var pair in _tabs)
            {
                if (IsTabSelected(pair.Key))
                    continue;
                pair.Value.Deselect();
            }
        }

        bool IsTabSelected(TTabData tab)
        {
            return Comparer.Equals(tab, SelectedTab);
        }

        void PlaySwitchSound()
        {
            if (_audioData != null)
                _audioData.Play(AudioLibrary.TabSwitched, AudioPriority.Default);
        }

        public void SelectTab(TTabData tab)
        {
            // Data without a tab view is ignored.
            if (_tabs == null || !_tabs.ContainsKey(tab))
                return;
            _tabs[tab].Select();
        }

        public TTabData SelectedTab { get; private set; }

        public event Action<TTabData> Selected;
    }
}
