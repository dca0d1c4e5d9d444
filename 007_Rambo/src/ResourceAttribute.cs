/*
 * A class may carry several resource paths. Each has an optional integer condition, which is 0
 * unless given. A helper reads them per type through a cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rambo
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ResourceAttribute : InfoAttribute
    {
        public ResourceAttribute(string path) : base(path)
        {
        }

        public ResourceAttribute(string path, int condition) : base(path)
        {
            Condition = condition;
        }

        public int Condition { get; private set; }

        /// <summary>
        /// Returns the path passed to the constructor, stored as the base Info value.
        /// </summary>
        public string GetPrefabPath()
        {
            return Info;
        }
    }

    public static class ResourceAttrubuteHelper
    {
        public static ResourceAttribute[] GetResourceAttributeValues(this Type target)
        {
            if(_cache.ContainsKey(target))
            {
                return _cache[target];
            }
            // Example: Modal's single attribute yields one element with path "Gui/Modal" and
            // condition 0; inherited attributes are included.
            ResourceAttribute[] values = target.GetCustomAttributes(typeof(ResourceAttribute), true).Select(a => (ResourceAttribute) a).ToArray();
            _cache[target] = values;
            return values;
        }
        
        private static Dictionary<Type, ResourceAttribute[]> _cache = new Dictionary<Type, ResourceAttribute[]>();
    }
}
