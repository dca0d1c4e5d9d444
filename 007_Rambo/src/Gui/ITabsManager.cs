/*
 * Manages tabs keyed by TTabData: it adds, removes and selects them, sets audio data, and reports
 * selections through Selected.
 */
using System;
using Rambo.Common.Tasks;
using Rambo.Gui.Tabs;

namespace Rambo.Gui
{
    public interface ITabsManager<TTabData>
    {
        event Action<TTabData> Selected;
        
        void SetAudioData(AudioData audioData);
        void AddTab(TTabData data, ITab tab);
        void RemoveTab(TTabData data);
        void SelectTab(TTabData data);
    }
}
