/*
 * Attaches a string to a type and reads those strings back through a per-type cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rambo
{
    public class InfoAttribute : Attribute
    {
        public InfoAttribute(string info)
        {
            Info = info;
        }

        public string Info { get; private set; }
    }
    
    public static class InfoAttributeHelper
    {
        public static string[] GetInfoAttributeValues(this Type target)
        {
            if(_cache.ContainsKey(target))
            {
                return _cache[target];
            }
            // Inherited attributes are included, as are derived ones such as ResourceAttribute.
            // The array is cached, so later calls for the same type return the same instance.
            string[] values = target.GetCustomAttributes(typeof(InfoAttribute), true).Select(a => ((InfoAttribute) a).Info).ToArray();
            _cache[target] = values;
            return values;
        }
        
        private static Dictionary<Type, string[]> _cache = new Dictionary<Type, string[]>();
    }
}
