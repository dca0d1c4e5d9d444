/*
 * Declares the tutorial tap service. SetAction takes an action, a world point and a radius, and
 * returns a WorldTargetTapHandler.
 */
using System;

using Rambo.Tutorial;

using Elravan.Common;

using UnityEngine;

namespace Rambo.Tutorial
{
    public interface ITapProvider : IModelService, IViewService, IResettable
    {
        event Action TapDone;
        bool IsTouched { get; }

        WorldTargetTapHandler SetAction(Action action, Vector3 clickPoint, float radius);
    }
}
