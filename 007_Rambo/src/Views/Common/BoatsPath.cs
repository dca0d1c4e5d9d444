/*
 * Transport path for boats that adds nothing to TransportPath.
 */
namespace Rambo.Views.Common
{
    public class BoatsPath : TransportPath
    {
    }
}
