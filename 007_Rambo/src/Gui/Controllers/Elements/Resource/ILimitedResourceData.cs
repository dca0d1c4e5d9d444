/*
 * Resource data that adds a Capacity alongside the amount.
 */
namespace Rambo.Gui.Controllers.Elements.Resource;

public interface ILimitedResourceData : IResourceData
{
    int Capacity { get; }
}
