namespace Elravan.Common
{
    /// <summary>
    /// Marks a service that serves the views, as opposed to a model service.
    /// </summary>
    public interface IViewService : IServiceBase
    {
    }
}
