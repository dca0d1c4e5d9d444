/*
 * Contract for an effect that attaches itself to a given ViewData.
 */
using Elravan.Utils;
using Rambo.Common;

namespace Rambo.Battle.Fx
{
    public interface IAttachableEffect
    {
        void Attach(ViewData viewData);
    }
}
