namespace Rambo.Common.Memento
{
    /// <summary>
    /// A saved state of an originator, which only that originator reads back.
    /// </summary>
    interface IMemento
    {
    }
}
