using UnityEngine;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// Marks a location prefab that brings its own baked lighting; the location loader hands it
    /// on with the level.
    /// </summary>
    public class PrefabLightmapData : MonoBehaviour
    {
    }
}
