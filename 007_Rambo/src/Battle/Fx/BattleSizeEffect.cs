/*
 * Applies or removes a size-dependent effect on a unit or map item chosen by id. The owner passes
 * the unit and map item dictionaries through SetUnits and SetMapItems before Init. Init then reads
 * the id and an apply flag and hands an effect prefab and _material to a handler that subclasses
 * supply. Units get _unitEffect, while map items get the entry of _buildingEffects chosen by the
 * building's real size. StartEffect turns the object straight off again, so all of the visible
 * work happens in Init.
 */
using System;
using System.Collections.Generic;
using Elravan.Log;
using Rambo.Battle.View;
using UnityEngine;

namespace Rambo.Battle.Fx
{
    public abstract class BattleSizeEffect : LocationEffect
    {
        [SerializeField]
        private Material _material;

        [SerializeField]
        private GameObject _unitEffect;

        // индексы от [[см. #getRealSize]]
        [SerializeField]
        private GameObject[] _buildingEffects;

        private Dictionary<int, MapItem> _mapItems = null!;

        private Dictionary<int, UnitView> _units = null!;


        protected delegate void EffectHandler(GameObject effectPrefab, Material extraMaterial, bool apply);


        /// <summary>
        /// Maps a size onto the building effect array with one-based indexing and clamps large
        /// sizes to the last entry. With three effects, size 1 gives index 0 and size 5 gives index
        /// 2; a size of zero or less throws.
        /// </summary>
        private GameObject GetBuildingEffect(int size)
        {
            if (size <= 0)
            {
                throw new IndexOutOfRangeException("Size should be more than 0 and less than " + (_buildingEffects.Length + 1));
            }

            if (size > _buildingEffects.Length)
            {
                return _buildingEffects[_buildingEffects.Length - 1];
            }

            return _buildingEffects[size - 1];
        }


        public override void SetMapItems(Dictionary<int, MapItem> mapItems)
        {
            _mapItems = mapItems;
        }

        public override void SetUnits(Dictionary<int, UnitView> units)
        {
            _units = units;
        }

        protected abstract EffectHandler GetUnitHandler(UnitView unit);

        protected abstract EffectHandler GetMapItemHandler(MapItem mapItem);


        public override void Init(
            evtedor.battle.State state, // ReSharper disable once UnusedParameter.Local
            haxe.root.Array args,
            evtedor.battle.IFxDataProvider fxDataProvider)
        {
            if (args.length < 2)
            {
                Tracer.LogError("Not enough arguments " + args.length);
            }

            // args[0] is the item id; without a parseable id nothing is applied.
            if (!int.TryParse(args[0].ToString(), out var id))
            {
                Tracer.LogError(
                    $"Unknown id {args[0]} of item. MapItems: {_mapItems}, units: {_units}");

                return;
            }

            // If the flag can't be parsed, the error is logged and apllyState keeps the false that
            // TryParse leaves, so handlers receive false.
            if (!bool.TryParse(args[1].ToString(), out var apllyState))
            {
                Tracer.LogError(
                    $"Unknown apply flag {args[1]} of item. MapItems: {_mapItems}, units: {_units}");
            }

            if (_units != null && _units.ContainsKey(id))
            {
                var unitView = _units[id];
                if (unitView != null)
                {
                    var handler = GetUnitHandler(unitView);
                    handler(_unitEffect, _material, apllyState);
                }
            }

            // Units and map items are checked independently, so an id present in both dictionaries
            // runs both handlers.
            if (_mapItems != null && _mapItems.ContainsKey(id))
            {
                if (_mapItems[id] != null)
                {
                    var item = _mapItems[id];
                    var handler = GetMapItemHandler(item);
                    if (item.Definition != null)
                    {
                        handler?.Invoke(GetBuildingEffect(item.Definition.getRealSize()), _material, apllyState);
                    }
                }
            }
        }

        public override void StartEffect()
        {
            base.StartEffect();
            StopEffect();
        }

        public override void StopEffect()
        {
            base.StopEffect();
            gameObject.SetActive(false);
        }
    }
}
