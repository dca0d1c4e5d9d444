using System.Collections.Generic;

namespace Rambo.Extension
{
    public static class DictionaryExtension
    {
        /// <summary>
        /// Puts every pair of the source into the dictionary; a key it already holds takes the
        /// source's value.
        /// </summary>
        public static void AddAllKVPFrom<K, V>(this IDictionary<K, V> dictionary, IEnumerable<KeyValuePair<K, V>> source)
        {
            foreach (var pair in source)
            {
                dictionary[pair.Key] = pair.Value;
            }
        }
    }
}
