/*
 * A named request field that can render its content as a string.
 */
namespace Elravan.Network
{
    public interface IHttpField
    {
        string Name { get; }
        string ContentToString();
    }
}
