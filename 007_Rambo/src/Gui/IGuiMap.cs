using System;

namespace Rambo.Gui
{
    /// <summary>
    /// Where the prefab of each GUI type lies among the resources.
    /// </summary>
    public interface IGuiMap
    {
        string GetPrefabName<T>() where T : IGuiView;
        string GetPrefabName(Type guiType);
        string GetModalPrefabName();
    }
}
