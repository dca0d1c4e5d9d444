using Elravan.Network;

namespace Server
{
    /// <summary>
    /// Told of every request the ProcessingQueue queues, with its kind.
    /// </summary>
    public interface IProcessingListener
    {
        void ProcessingAction(UrlType type);
    }
}
