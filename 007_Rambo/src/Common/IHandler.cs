/*
 * Container-dependent handler of one input type, contravariant in it, so a handler of a base type
 * also serves derived types.
 */
using Elravan.Common;

namespace Rambo.Common
{
    public interface IHandler<in THandleable> : IContainerDependent
    {
        void Handle(THandleable handleable);
    }
}
