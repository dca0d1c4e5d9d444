namespace Elravan.Common
{
    /// <summary>
    /// A service of the client's service container, which the container hands itself over to.
    /// </summary>
    public interface IServiceBase : IContainerDependent
    {
    }
}
