/*
 * Contract for a listener told of a click at 2D coordinates.
 */
using UnityEngine;

namespace Rambo.Battle
{
    public interface IClickEventListener
    {
        void OnClick(Vector2 coords);
    }
}
