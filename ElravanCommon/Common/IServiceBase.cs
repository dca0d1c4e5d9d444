namespace Elravan.Common
{
    /// <summary>
    /// Marks a service of the client's service container.
    /// </summary>
    public interface IServiceBase
    {
    }
}
