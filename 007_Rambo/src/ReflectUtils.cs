/*
 * Clears an object's reference fields by reflection, using a per-type cache of the class chain
 * from the type itself up to object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public static class ReflectUtils
{
    private static readonly Dictionary<Type, List<Type>> _baseTypeCahe = new Dictionary<Type, List<Type>>();
    public static void Null(object obj)
    {
        if (obj == null)
            return;

        var allTypes = GetAllBaseTypes(obj.GetType());

        // Only fields whose type is a class, such as strings, arrays and delegates, are set to
        // null; value-type and interface-typed fields keep their values.
        var allFields = allTypes
            .SelectMany
            (
                a => a.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(b => b.FieldType.IsClass)
                .Distinct()
            );
            

        foreach (var field in allFields)
        {
            field.SetValue(obj, null);
        }
    }

    public static List<Type> GetAllBaseTypes(Type type)
    {
        // The chain is built once per type and the same list instance is returned on later calls.
        if (!_baseTypeCahe.ContainsKey(type))
        {
            _baseTypeCahe[type] = new List<Type>();
            for (Type currentType = type; currentType != null; currentType = currentType.BaseType)
            {
                _baseTypeCahe[type].Add(currentType);
            }
        }

        return _baseTypeCahe[type];
    }
}
