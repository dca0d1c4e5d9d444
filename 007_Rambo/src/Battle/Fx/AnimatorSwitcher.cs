/*
 * ObjectSwitcher over Animator components, letting ShieldEffect enable one Animator by index.
 */
using System;
using UnityEngine;

namespace Rambo.Battle.Fx
{
    [Serializable]
    public class AnimatorSwitcher : ObjectSwitcher<Animator>
    {
    }
}
