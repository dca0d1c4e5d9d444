/*
 * Builds one UI row per player resource, in the order GetDataSorted returns. Each row gets the
 * resource's sprite by key and its amount formatted by Formatter.SplitNumber. Each Init destroys
 * the rows made by the previous call before rebuilding, so calling it again replaces the list
 * rather than adding to it.
 */
using System.Collections.Generic;
using Rambo.Models;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    public class ResourcesElement : MonoBehaviour
    {
        [SerializeField] private GameObject _resourcePrefab = null;
        [SerializeField] private GameObject _resourceContainer = null;
        [SerializeField] private SpritesMap _spritesMap = null;
        
        private List<ResourceElement> _resoucesList;

        
        public void Init(PlayerResources resources)
        {
            if (null != _resoucesList)
            {
                foreach (var resGroup in _resoucesList)
                    Destroy(resGroup.gameObject);
                _resoucesList.Clear();
                _resoucesList = null;
            }

            _resoucesList = new List<ResourceElement>();
            foreach (var resource in resources.GetDataSorted())
            {
                var res = _resourcePrefab.InstantiateInParent<ResourceElement>(_resourceContainer, false);
                res.Init(_spritesMap.GetSprite(resource.Key), Formatter.SplitNumber(resource.Value));
                _resoucesList.Add(res);
            }
        }
    }
}
