namespace Elravan.Common
{
    /// <summary>
    /// A service that can drop its state and subscribers, to be set up again before use.
    /// </summary>
    public interface IResettable
    {
        void Reset();
    }
}
