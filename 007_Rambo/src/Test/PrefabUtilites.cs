/*
 * Builds a slash-separated path of names from just below the hierarchy root down to the given
 * object, so Root/Panel/Button gives /Panel/Button and a root object gives an empty string.
 */
using UnityEngine;

namespace Test
{
    public static class PrefabUtilites
    {
        public static string GetLocationInPrefab(GameObject child)
        {
            string locationInPrefab = string.Empty;
            while (child.transform.parent != null)
            {
                locationInPrefab = "/" + child.name + locationInPrefab;
                child = child.transform.parent.gameObject;
            }

            return locationInPrefab;
        }
    }
}
