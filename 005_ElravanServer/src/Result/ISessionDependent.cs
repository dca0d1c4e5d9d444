namespace Elravan.Server.Result
{
    /// <summary>
    /// Marks a processing task built for one session; the queue drops it when the session changes.
    /// </summary>
    public interface ISessionDependent
    {
    }
}
