/*
 * Maps effect types to prefab names from an inspector-set list. Start copies the list into a
 * dictionary, and GetPrefabName looks a type up in that dictionary. Before Start runs, or for a
 * type that is not listed, GetPrefabName returns an empty string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Effects
{
    /// <summary>
    /// One serialized entry that pairs an effect type with a prefab name and a scene object. The
    /// constructor lets entries be built from code as well as from the inspector.
    /// </summary>
    [Serializable]
    public class EffectLink
    {
        [SerializeField] private Rambo.Fx.EffectType _effectType;
        [SerializeField] private Rambo.Views.Behaviours.PrefabName _effectPrefabName;
        [SerializeField] private GameObject _effectPoint;

        public EffectLink(Rambo.Fx.EffectType type, string prefabName, GameObject point)
        {
            _effectType = type;
            // The plain string is wrapped in a new PrefabName, so the entry holds its own
            // instance.
            _effectPrefabName = new Rambo.Views.Behaviours.PrefabName { Name = prefabName };
            _effectPoint = point;
        }

        public Rambo.Fx.EffectType EffectType
        {
            get { return _effectType; }
        }

        public Rambo.Views.Behaviours.PrefabName EffectPrefabName
        {
            get { return _effectPrefabName; }
        }

        public GameObject EffectPoint
        {
            get { return _effectPoint; }
        }
    }

    public class EffectSettings : MonoBehaviour
    {
        [SerializeField] private List<EffectLink> _effects;

        /// <summary>
        /// Filled only in Start from _effects; lookups made earlier find nothing.
        /// </summary>
        private Dictionary<Rambo.Fx.EffectType, string> _links = new Dictionary<Rambo.Fx.EffectType, string>();

        private void Start()
        {
            foreach (var effect in _effects)
            {
                // With duplicate types in the list, the later entry overwrites the earlier one.
                if (_links.ContainsKey(effect.EffectType))
                {
                    _links[effect.EffectType] = effect.EffectPrefabName.Name;
                }
                else
                {
                    _links.Add(effect.EffectType, effect.EffectPrefabName.Name);
                }
            }
        }

        public string GetPrefabName(Rambo.Fx.EffectType effectType)
        {
            if (_links.ContainsKey(effectType))
            {
                return _links[effectType];
            }
            else
            {
                // Callers must treat an empty string as "no prefab configured".
                return string.Empty;
            }
        }
    }
}
