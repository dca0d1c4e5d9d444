namespace Elravan.Log
{
    /// <summary>
    /// Subsystem a log line belongs to; Tracer writes it in front of the message.
    /// </summary>
    public enum TagType
    {
        Auth,
        Batching,
        Error,
        Handler,
        Helper,
        NETWORK,
        Network,
        Resources,
        Server,
        WWW
    }
}
