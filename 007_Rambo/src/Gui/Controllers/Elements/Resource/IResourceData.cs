/*
 * Amount of a resource, with the icon name used to show it.
 */
namespace Rambo.Gui.Controllers.Elements.Resource;

public interface IResourceData
{
    int Amount { get; }
    string IconName { get; }
}
