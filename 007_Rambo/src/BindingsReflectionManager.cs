/*
 * Resolves property names from lambda expressions and builds untyped Getter and Setter delegates
 * for a named property, found on a class, its base classes or an interface hierarchy. Each
 * delegate is built once per type and name and stored in a PropertiesCache held in a static field,
 * so every instance of this manager shares one cache. GetBindedGetters and GetBindedSetters list
 * only names that have already gone through GetterForProperty or SetterForProperty for that exact
 * type.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using Elravan.Log;

public class BindingsReflectionManager
{
    private static readonly PropertiesCache PropertiesCache = new PropertiesCache();
    private static BindingFlags _getPropertyFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    /// <summary>
    /// Reads the member name from a lambda such as () =&gt; Count. When the body is not a member
    /// access it is taken as a conversion, which a lambda typed Func&lt;object&gt; wraps around a
    /// value-type property, e.g. () =&gt; Convert(Count), and its operand is used; if that is still
    /// no member access, the error is logged and null returned.
    /// </summary>
    public string GetPropertyName(LambdaExpression lambdaExpression)
    {
        var memberExpression = lambdaExpression.Body as MemberExpression;

        if (memberExpression == null)
        {
            var expression = (UnaryExpression) lambdaExpression.Body;
            memberExpression = expression.Operand as MemberExpression;
        }

        if (memberExpression == null)
        {
            Tracer.LogError("PropertyChanged can't extract property name from " + lambdaExpression, TagType.EXCEPTION);
            return null;
        }

        return memberExpression.Member.Name;
    }

    public List<string> GetBindedGetters(Type type)
    {
        return PropertiesCache.GetAllCachedGetters(type);
    }

    public List<string> GetBindedSetters(Type type)
    {
        return PropertiesCache.GetAllCachedSetters(type);
    }

    /// <summary>
    /// Метод создает анонимный делегат без привязки к конкретному типу:
    /// Model, int => Model, object
    /// </summary>
    public Getter GetterForProperty(Type type, string name)
    {
        // The cache key is the requested type, not the declaring type, so one property reached
        // through two derived types is built and stored twice.
        var getter = PropertiesCache.GetGetter(type, name);

        if (getter == null)
        {
            var propertyInfo = TryGetProp(type, name);

            if (!propertyInfo.CanRead)
            {
                Tracer.LogError(string.Format("Property '{0}' of type '{1}' has no getter!", propertyInfo.Name, propertyInfo.DeclaringType), TagType.EXCEPTION);
            }

            var method = propertyInfo.GetGetMethod(true);
            var funcType = typeof(Func<,>).MakeGenericType(propertyInfo.DeclaringType, propertyInfo.PropertyType);
            // The get method is bound as an open instance Func of declaring and property type; the
            // getter below calls that method on the target passed in and returns its value as
            // object.
            Delegate openGetterDelegate = Delegate.CreateDelegate(funcType, null, method);

            getter = (target) =>
            {
                return openGetterDelegate.Method.Invoke(target, null);
            };

            PropertiesCache.SetGetter(type, name, getter);
        }

        return getter;
    }

    /// <summary>
    /// Метод создает анонимный делегат без привязки к конкретному типу:
    /// Model, int => Model, object
    /// </summary>
    public Setter SetterForProperty(Type type, string name)
    {
        var setter = PropertiesCache.GetSetter(type, name);

        if (setter == null)
        {
            var propertyInfo = TryGetProp(type, name);

            if (!propertyInfo.CanWrite)
            {
                Tracer.LogError(string.Format("Property '{0}' of type '{1}' has no setter!", propertyInfo.Name, propertyInfo.DeclaringType), TagType.EXCEPTION);
            }

            var method = propertyInfo.GetSetMethod(true);
            var funcType = typeof(Action<,>).MakeGenericType(propertyInfo.DeclaringType, propertyInfo.PropertyType);
            Delegate openSetterDelegate = Delegate.CreateDelegate(funcType, null, method);

            // The value becomes the single argument of the set method, which was fetched with
            // non-public access, so a private setter also works.
            setter = (target, value) => { openSetterDelegate.Method.Invoke(target, new [] { value }); };

            PropertiesCache.SetSetter(type, name, setter);
        }

        return setter;
    }

    /// <summary>
    /// Walks up the base-class chain from type and returns the first match, or null once past the
    /// root class.
    /// </summary>
    private PropertyInfo TryGetProp(Type type, string name)
    {
        if (type == null)
        {
            return null;
        }

        if (type.IsInterface)
        {
            return TryGetPropFromInterface(type, name);
        }

        // Each class is asked only for its own properties, so the property comes from the class
        // that declares it, with that class's private setter.
        var prop = type.GetProperty(name, _getPropertyFlags | BindingFlags.DeclaredOnly);
        if (prop != null)
            return prop;

        return TryGetProp(type.BaseType, name);
    }

    /// <summary>
    /// GetProperty on an interface does not see members of the interfaces it extends, so each of
    /// those is searched in turn and the first match wins.
    /// </summary>
    private PropertyInfo TryGetPropFromInterface(Type type, string name)
    {
        var prop = type.GetProperty(name, _getPropertyFlags);
        if (prop != null)
            return prop;

        var inheritedInterfaces = type.GetInterfaces();
        foreach (var inheritedInterface in inheritedInterfaces)
        {
            prop = TryGetPropFromInterface(inheritedInterface, name);
            if (prop != null)
                return prop;
        }

        return null;
    }
}
