/*
 * Sets or clears a buff icon on a unit or map item chosen by id. SetUnits and SetMapItems supply
 * the lookup dictionaries. Init then reads the id and an apply flag from args and calls
 * SetBuffState with _buffId and _icon on each matching view. StartEffect shuts the object straight
 * off, so the icon change made in Init is the whole effect.
 */
using evtedor.battle;
using Elravan.Log;
using System;
using Rambo.Battle.View;
using System.Collections.Generic;
using UnityEngine;
using haxe.root;
using Array = haxe.root.Array;

namespace Rambo.Battle.Fx
{
    public class BattleStateIconEffect : LocationEffect
    {
        [SerializeField]
        private string _buffId;

        [SerializeField]
        private Texture _icon;

        private Dictionary<Int32, MapItem> _mapItems = null!;
        private Dictionary<Int32, UnitView> _units = null!;


        public override void SetMapItems(Dictionary<int, MapItem> mapItems)
        {
            _mapItems = mapItems;
        }

        public override void SetUnits(Dictionary<int, UnitView> units)
        {
            _units = units;
        }


        public override void Init(
            State state, // ReSharper disable once UnusedParameter.Local
            Array args,
            IFxDataProvider fxDataProvider)
        {
            if (args.length < 2)
            {
                Tracer.LogError("Not enough arguments " + args.length);
            }

            // Without a parseable id in args[0], nothing is changed.
            if (!Int32.TryParse(args[0].ToString(), out var id))
            {
                Tracer.LogError(
                    $"Unknown id {args[0]} of item. MapItems: {_mapItems}, units: {_units}");

                return;
            }

            // An unparseable flag is logged and leaves apllyState false, so the views receive
            // false.
            if (!bool.TryParse(args[1].ToString(), out var apllyState))
            {
                Tracer.LogError(
                    $"Unknown apply flag {args[1]} of item. MapItems: {_mapItems}, units: {_units}");
            }

            // Both dictionaries are checked, so an id found in each updates both views; null
            // entries are skipped.
            if (_units != null && _units.ContainsKey(id))
            {
                var unitView = _units[id];
                if (unitView != null)
                {
                    unitView.SetBuffState(_buffId, _icon, apllyState);
                }
            }

            if (_mapItems != null && _mapItems.ContainsKey(id))
            {
                var mapItemView = _mapItems[id];
                if (mapItemView != null)
                {
                    mapItemView.SetBuffState(_buffId, _icon, apllyState);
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
