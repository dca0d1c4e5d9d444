/*
 * Read-only bundle of what a location effect needs: its type, the map item and unit dictionaries,
 * the haxe argument array and a world position. All values are set once in the constructor, and
 * the dictionaries are stored by reference, not copied.
 */
using UnityEngine;
using System.Collections.Generic;
using Rambo.Battle.View;

public class Fx
{
    public Fx(Rambo.Battle.Fx.LocationEffectType effectType, Dictionary<int, MapItem> mapItems, Dictionary<int, UnitView> units, haxe.root.Array args, Vector3 position)
    {
        EffectType = effectType;
        MapItems   = mapItems;
        Units      = units;
        Args       = args;
        Position   = position;
    }

    public Rambo.Battle.Fx.LocationEffectType EffectType { get; private set; }
    public Vector3                            Position   { get; private set; }
    public Dictionary<int, MapItem>           MapItems   { get; private set; }
    public Dictionary<int, UnitView>          Units      { get; private set; }
    public haxe.root.Array                    Args       { get; private set; }
}
