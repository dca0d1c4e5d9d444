namespace Rambo.JsonConfigs
{
    /// <summary>
    /// Raised by a view model with the name of the property that changed.
    /// </summary>
    public delegate void PropertyEventHandler(string propertyName);

    /// <summary>
    /// Raised by a view model when an item of a bound list is added, removed or the list is
    /// reordered.
    /// </summary>
    public delegate void ListEventHandler(ListChangedEventArgs eventArgs);
}
