/// <summary>
/// What happened to a bound list of a view model.
/// </summary>
public enum ListChangedEvent
{
    Added,
    Removed,
    /// <summary>
    /// The items stay, only their order changed.
    /// </summary>
    Reset
}

public class ListChangedEventArgs
{
    public ListChangedEvent Event { get; set; }
    public string PropertyName { get; set; }
    public int Index { get; set; }
    public object Item { get; set; }
}
