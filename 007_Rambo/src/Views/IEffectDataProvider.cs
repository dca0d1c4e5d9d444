/*
 * Declares per-effect-type lookup of a prefab name and a parent Transform.
 */
using Rambo.Fx;

using UnityEngine;

namespace Rambo.Views
{
    public interface IEffectDataProvider
    {
        string GetPrefabName(EffectType type);
        Transform GetParent(EffectType type);
    }
}
