namespace Elravan.Common
{
    /// <summary>
    /// Marks a service that holds model data, as opposed to a view service.
    /// </summary>
    public interface IModelService : IServiceBase
    {
    }
}
