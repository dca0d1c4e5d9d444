/*
 * Maps each key to a list of values, creating the list on the first Add for that key; Count,
 * ContainsKey and enumeration work on keys, while Values flattens every list.
 */
using System.Linq;
using System.Collections.Generic;

public class MultiDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, List<TValue>>>
{
    readonly Dictionary<TKey, List<TValue>> _dictionary =
        new Dictionary<TKey, List<TValue>>();

    #region Mutating
    public void Add(TKey key, TValue value)
    {
        List<TValue> List;
        if (!_dictionary.TryGetValue(key, out List))
        {
            List = new List<TValue>();
            _dictionary.Add(key, List);
        }
        List.Add(value);
    }

    public bool ContainsKey(TKey key)
    {
        return _dictionary.ContainsKey(key);
    }

    /// <summary>
    /// Throws KeyNotFoundException when the key is absent; removing the last value leaves an empty
    /// list under the key, so ContainsKey stays true.
    /// </summary>
    public bool Remove(TKey key, TValue value)
    {
        return _dictionary[key].Remove(value);
    }

    public bool Remove(TKey key)
    {
        return _dictionary.Remove(key);
    }

    public List<TValue> this[TKey key]
    {
        get
        {
            // A missing key yields a new empty list that is not stored, so adding to it does not
            // change the dictionary.
            if (_dictionary.ContainsKey(key))
            {
                return _dictionary[key];
            }
            else
            {
                return new List<TValue>();
            }
        }
    }

    public ICollection<TKey> Keys
    {
        get
        {
            return _dictionary.Keys;
        }
    }

    public IEnumerable<TValue> Values
    {
        get
        {
            // SelectMany is lazy, so the lists are read only when the result is enumerated.
            return _dictionary.Values.SelectMany(p => p);
        }
    }

    public int Count
    {
        get
        {
            return _dictionary.Count;
        }
    }

    public void Clear()
    {
        _dictionary.Clear();
    }
    #endregion

    #region IEnumerable<KeyValuePair<TKey,List<TValue>>> Members

    public IEnumerator<KeyValuePair<TKey, List<TValue>>> GetEnumerator()
    {
        return _dictionary.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return _dictionary.GetEnumerator();
    }

    #endregion
}
