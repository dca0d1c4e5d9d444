/*
 * Headquarters map item that can show an effect looked up by type. CreateEffect resolves the
 * prefab name from ViewData and requests the asset from ResourceStorage. When the asset arrives,
 * it is instantiated under the linked effect point for that type, or under this object when no
 * link exists. The resource handle is kept so that OnDestroy can dispose it.
 */
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Fx;
using UnityEngine;

namespace Rambo.Battle.View
{
    public class Headquarters : MapItem
    {
        private IResource<GameObject> _resource;

        protected void CreateEffect(EffectType effect)
        {
            var effectName = ViewData.GetPrefabName(effect);
            // Types without a configured prefab are logged and skipped.
            if (string.IsNullOrEmpty(effectName))
            {
                Elravan.Log.Tracer.LogWarning("No settings for " + effect + " in " + gameObject.name, Elravan.Log.TagType.Battle);
                return;
            }

            _resource = ResourceStorage.Instance.Get<GameObject>(effectName);

            _resource.GetAsset(go =>
            {
                // A failed load is logged and nothing is created.
                if (go == null)
                {
                    Elravan.Log.Tracer.LogWarning("Prefab " + effectName + " for effect " + effect + " is not loaded", Elravan.Log.TagType.Battle);
                    return;
                }

                CreateEffect(go, effect);
            });
        }

        private void CreateEffect(GameObject prefab, EffectType type)
        {
            if (prefab != null)
            {
                prefab.InstantiateInParent(ViewData.Links.ContainsKey(type) ? ViewData.Links[type].EffectPoint.transform : transform);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (_resource != null)
            {
                _resource.Dispose();
                _resource = null;
            }
        }
    }
}
