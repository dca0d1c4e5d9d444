namespace Elravan.Common.Debug
{
    /// <summary>
    /// A view told when the sorting order of the GUI view it sits in changes.
    /// </summary>
    public interface IGuiViewParentListener
    {
        void OnSortingOrderChanged();
    }
}
