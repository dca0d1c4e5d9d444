/*
 * Stores Getter and Setter delegates per type and property name, as filled by
 * BindingsReflectionManager. Lookups for an unknown type or name give null or an empty list rather
 * than throwing, and the Set methods create a type's entry on first use and overwrite an existing
 * delegate of the same name.
 */
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Untyped property accessors: the target is the instance and values travel boxed as object.
/// </summary>
public delegate object Getter(object target);

public delegate void Setter(object target, object value);

public class PropertiesCache
{
    private Dictionary<Type, TypePropertiesInfo> _cache = new Dictionary<Type, TypePropertiesInfo>();

    public List<string> GetAllCachedGetters(Type type)
    {
        // Returns a copy of the names, so callers may change it without touching the cache.
        return _cache.ContainsKey(type) ? _cache[type].Getters.Keys.ToList() : new List<string>();
    }

    public List<string> GetAllCachedSetters(Type type)
    {
        return _cache.ContainsKey(type) ? _cache[type].Setters.Keys.ToList() : new List<string>();
    }

    public bool HasGetter(Type type, string property)
    {
        return _cache.ContainsKey(type) &&
               _cache[type].Getters.ContainsKey(property);
    }

    public bool HasSetter(Type type, string property)
    {
        return _cache.ContainsKey(type) &&
               _cache[type].Setters.ContainsKey(property);
    }

    public Getter GetGetter(Type type, string property)
    {
        if (!HasGetter(type, property))
            return null;

        return _cache[type].Getters[property];
    }

    public Setter GetSetter(Type type, string property)
    {
        if (!HasSetter(type, property))
            return null;

        return _cache[type].Setters[property];
    }

    public void SetGetter(Type type, string property, Getter getter)
    {
        if (!_cache.ContainsKey(type))
            _cache[type] = new TypePropertiesInfo();

        _cache[type].Getters[property] = getter;
    }

    public void SetSetter(Type type, string property, Setter setter)
    {
        if (!_cache.ContainsKey(type))
            _cache[type] = new TypePropertiesInfo();

        _cache[type].Setters[property] = setter;
    }
}
