/*
 * Collects the effects attached to a map zone in insertion order and exposes them for enumeration.
 * The extension method reduces them to the distinct effect types present, leaving out None.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Rambo.Battle.Fx;

namespace Rambo.Models
{
    public class MapZoneEffects : IEnumerable<IMapZoneEffect>
    {
        readonly ICollection<IMapZoneEffect> _effects = new List<IMapZoneEffect>();

        public MapZoneEffects()
        {
        }

        public IEnumerator<IMapZoneEffect> GetEnumerator()
        {
            return _effects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool HasEffects
        {
            get
            {
                return _effects.Count > 0;
            }
        }

        public void Add(IMapZoneEffect effect)
        {
            _effects.Add(effect);
        }
    }

    public static class MapZoneEffectsExtensions
    {
        /// <summary>
        /// Distinct runs before the None filter, so effects typed A, None, A yield just A. An empty
        /// collection yields an empty sequence.
        /// </summary>
        public static IEnumerable<LocationEffectType> GetEffectTypes(this MapZoneEffects effects)
        {
            return effects
                .Select(effect => effect.EffectType)
                .Distinct()
                .Where(effectType => effectType != LocationEffectType.None);
        }
    }
}
