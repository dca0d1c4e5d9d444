using System;
using UnityEngine;

/// <summary>
/// Hierarchy helpers the GUI uses on game objects and transforms: copies of a prefab under a
/// parent, walking and clearing children, and components looked up or added on demand.
/// </summary>
public static class GameObjectExtensions
{
    public static GameObject InstantiateInParent(this GameObject prefab, Transform parent, bool worldPositionStays = true)
    {
        var instance = UnityEngine.Object.Instantiate(prefab);
        instance.transform.SetParent(parent, worldPositionStays);
        return instance;
    }

    /// <summary>
    /// With activate off the copy is made inactive (the prefab is switched off for the copy, so
    /// the copy's Awake waits until it is switched on).
    /// </summary>
    public static T InstantiateInParent<T>(this GameObject prefab, Transform parent, bool worldPositionStays = true, bool activate = true) where T : Component
    {
        if (activate)
            return prefab.InstantiateInParent(parent, worldPositionStays).GetComponent<T>();

        var wasActive = prefab.activeSelf;
        prefab.SetActive(false);
        try
        {
            return prefab.InstantiateInParent(parent, worldPositionStays).GetComponent<T>();
        }
        finally
        {
            prefab.SetActive(wasActive);
        }
    }

    /// <summary>
    /// The same, under the parent object's transform.
    /// </summary>
    public static GameObject InstantiateInParent(this GameObject prefab, GameObject parent, bool worldPositionStays = true)
    {
        return prefab.InstantiateInParent(parent != null ? parent.transform : null, worldPositionStays);
    }

    public static T InstantiateInParent<T>(this GameObject prefab, GameObject parent, bool worldPositionStays = true) where T : Component
    {
        return prefab.InstantiateInParent<T>(parent != null ? parent.transform : null, worldPositionStays);
    }

    public static T EnsureComponent<T>(this GameObject gameObject) where T : Component
    {
        var component = gameObject.GetComponent<T>();
        return component != null ? component : gameObject.AddComponent<T>();
    }

    public static RectTransform RectTransform(this GameObject gameObject)
    {
        return gameObject.transform as RectTransform;
    }

    public static RectTransform RectTransform(this Component component)
    {
        return component.transform as RectTransform;
    }

    public static RectTransform ToRectTransform(this Transform transform)
    {
        return transform as RectTransform;
    }

    /// <summary>
    /// The component on the topmost object of the hierarchy that has one.
    /// </summary>
    public static T GetRootComponent<T>(this GameObject gameObject) where T : Component
    {
        T found = null;
        for (var current = gameObject.transform; current != null; current = current.parent)
        {
            var component = current.GetComponent<T>();
            if (component != null)
                found = component;
        }

        return found;
    }

    /// <summary>
    /// The nearest component above the object, its own one left out.
    /// </summary>
    public static T GetParentComponent<T>(this GameObject gameObject) where T : Component
    {
        for (var current = gameObject.transform.parent; current != null; current = current.parent)
        {
            var component = current.GetComponent<T>();
            if (component != null)
                return component;
        }

        return null;
    }

    /// <summary>
    /// Puts the object under the parent as a fresh child: at the parent's origin, unrotated and
    /// unscaled.
    /// </summary>
    public static void InitializeParent(this Transform transform, Transform parent)
    {
        transform.SetParent(parent, false);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Stretches the rect over its parent (the given one, when there is one) with no offsets.
    /// </summary>
    public static void ResetRectTransform(this RectTransform rectTransform, Transform parent = null)
    {
        if (parent != null)
            rectTransform.SetParent(parent, false);

        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.localScale = Vector3.one;
        rectTransform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Destroys the children that match; with no filter, all of them.
    /// </summary>
    public static void RemoveAllChildren(this Transform transform, Func<GameObject, bool> filter = null)
    {
        for (var i = transform.childCount - 1; i >= 0; i--)
        {
            var child = transform.GetChild(i).gameObject;
            if (filter != null && !filter(child))
                continue;

            child.transform.SetParent(null, false);
            UnityEngine.Object.Destroy(child);
        }
    }

    /// <summary>
    /// Runs the action on each direct child that matches the filter.
    /// </summary>
    public static void GetChildren(this Transform transform, Func<GameObject, bool> filter, Action<GameObject> action)
    {
        for (var i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i).gameObject;
            if (filter(child))
                action(child);
        }
    }

    /// <summary>
    /// Runs the action on the component of each direct child that has one and matches the filter.
    /// </summary>
    public static void GetChildren<T>(this Transform transform, Func<T, bool> filter, Action<T> action) where T : Component
    {
        for (var i = 0; i < transform.childCount; i++)
        {
            var component = transform.GetChild(i).GetComponent<T>();
            if (component != null && filter(component))
                action(component);
        }
    }
}
