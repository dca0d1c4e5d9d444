namespace Elravan.Network
{
    /// <summary>
    /// Names of the processing requests, used as their action names in the log.
    /// </summary>
    public enum ProcessingAction
    {
        Init,
        Batch
    }
}
