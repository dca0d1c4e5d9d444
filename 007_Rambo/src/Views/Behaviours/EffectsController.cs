using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Fx;
using UnityEngine;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// The effects shown on map objects: each one is loaded by the prefab name its provider gives
    /// and put under the provider's point for that effect type, at most one of a type under one
    /// point.
    /// </summary>
    public class EffectsController : IDisposable
    {
        private class Effect
        {
            public IResource<GameObject> Loader;
            public GameObject Instance;
        }

        private readonly Dictionary<KeyValuePair<Transform, EffectType>, Effect> _effects =
            new Dictionary<KeyValuePair<Transform, EffectType>, Effect>();

        private readonly Dictionary<EffectType, bool> _hiddenTypes = new Dictionary<EffectType, bool>();

        /// <summary>
        /// The callback gets the effect's object once it is made; an effect already there is kept
        /// and handed over again.
        /// </summary>
        public void CreateEffect(IEffectDataProvider provider, EffectType type, Action<GameObject> callback)
        {
            var parent = provider.GetParent(type);
            var prefabName = provider.GetPrefabName(type);
            if (parent == null || string.IsNullOrEmpty(prefabName))
                return;

            var key = new KeyValuePair<Transform, EffectType>(parent, type);
            Effect effect;
            if (_effects.TryGetValue(key, out effect))
            {
                if (effect.Instance != null && callback != null)
                    callback(effect.Instance);
                return;
            }

            effect = new Effect {Loader = ResourceStorage.Instance.Get<GameObject>(prefabName)};
            _effects[key] = effect;
            if (effect.Loader == null)
                return;

            effect.Loader.GetAsset(prefab =>
            {
                Effect current;
                if (prefab == null || parent == null || !_effects.TryGetValue(key, out current) || current != effect)
                    return;

                effect.Instance = prefab.InstantiateInParent(parent, false);
                effect.Instance.SetActive(!IsHidden(type));
                if (callback != null)
                    callback(effect.Instance);
            });
        }

        public bool HasEffect(Transform parent, EffectType type)
        {
            return _effects.ContainsKey(new KeyValuePair<Transform, EffectType>(parent, type));
        }

        public void DestroyEffect(Transform parent, EffectType type)
        {
            var key = new KeyValuePair<Transform, EffectType>(parent, type);
            Effect effect;
            if (!_effects.TryGetValue(key, out effect))
                return;

            _effects.Remove(key);
            Release(effect);
        }

        /// <summary>
        /// Shows or hides every effect of the type, and those made later.
        /// </summary>
        public void ShowEffects(bool show, EffectType type)
        {
            _hiddenTypes[type] = !show;
            foreach (var pair in _effects.Where(p => p.Key.Value == type))
            {
                if (pair.Value.Instance != null)
                    pair.Value.Instance.SetActive(show);
            }
        }

        public void Dispose()
        {
            foreach (var effect in _effects.Values)
                Release(effect);
            _effects.Clear();
        }

        private bool IsHidden(EffectType type)
        {
            bool hidden;
            return _hiddenTypes.TryGetValue(type, out hidden) && hidden;
        }

        private static void Release(Effect effect)
        {
            if (effect.Instance != null)
                UnityEngine.Object.Destroy(effect.Instance);
            if (effect.Loader != null)
                effect.Loader.Dispose();
        }
    }
}
