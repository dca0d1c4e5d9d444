/*
 * Effect started through StartEffect that raises Done when it ends.
 */
using System;

namespace Rambo.Fx.ClanChestPoints
{
    public interface IClanChestPointsEffect
    {
        event Action Done;

        void StartEffect();
    }
}
