/*
 * Holds one NPC chain level's prefabs, its enemy placement and its scene settings. CreateItem
 * instantiates the cell item prefab under a given parent. SetEnabled(true) initializes the fog and
 * lightmap settings when they are assigned. SetEnabled(false) does nothing.
 */
using Assets.Scripts.Rambo.Common;
using Rambo.GlobalMap;
using UnityEngine;

public class NpcChainLevel : MonoBehaviour
{
    [SerializeField] private FogData _fog;
    [SerializeField] private GameObject _npcChainItemPrefab;
    [SerializeField] private GameObject _linePrefab;
    [SerializeField] private GameObject _availableCellPrefab;
    [SerializeField] private NpcChainGlobalMapPlacement _enemyPlacement;
    [SerializeField] private SetLightmapPerPrefab _lightMapSettings;

    public FogData Fog { get { return _fog; } }
    public GameObject LinePrefab { get { return _linePrefab; } }
    public GameObject AvailableCellPrefab { get { return _availableCellPrefab; } }
    public NpcChainGlobalMapPlacement EnemyPlacement { get { return _enemyPlacement; } }

    public NpcChainItem CreateItem(Transform parent)
    {
        return _npcChainItemPrefab.InstantiateInParent<NpcChainItem>(parent, false);
    }

    public void SetEnabled(bool enabled)
    {
        if (enabled)
        {
            if (_fog != null)
            {
                _fog.Initialize();
            }
            if (_lightMapSettings != null){
                _lightMapSettings.Initialize();
            }
        }
    }
}
