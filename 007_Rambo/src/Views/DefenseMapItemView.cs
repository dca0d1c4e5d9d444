/*
 * Base view for defences that have a firing range. While the item is selected and not in the
 * "building" state, it shows a damage-zone effect sized from the model's minimum and maximum
 * range. The effect is removed when selection ends. When the map object is ready, it finds the
 * DefenseMapItem among the object's children and initialises it with the current state and the
 * location's deploy edges.
 */
using Elravan.Log;
using Rambo.Battle;
using Rambo.Battle.View;
using Rambo.Fx;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Views
{
    /// <summary>
    /// The IRangeBoundedModel constraint supplies MinRange and MaxRange for the damage-zone circle.
    /// </summary>
    public abstract class DefenseMapItemView<T> : Common.MapItemView<T> where T : IMapItemModel, IRangeBoundedModel
    {
        private DefenseMapItem _battleView;

        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);
            if (IsThisSelected)
            {
                // An item still being built gets no damage-zone effect even when selected.
                if (_model.State.stateId != "building")
                {
                    CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
                }
            }
            else
            {
                DestroyEffect(EffectType.DamageZone);
            }
        }

        private void OnRangeEffectCreated(GameObject effectObject)
        {
            var circleRange = effectObject.GetComponent<CircleRange>();
            circleRange.SetRange(_model.MinRange, _model.MaxRange);
        }

        /// <summary>
        /// The DefenseMapItem found here is kept and reused on later calls. It is initialised
        /// without an effect manager or health bar. Without such a child, the map object gets no
        /// battle setup.
        /// </summary>
        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();
            if (_battleView == null)
            {
                _battleView = _mapObject.GetComponentInChildren<DefenseMapItem>();
            }

            if (_battleView != null)
            {
                _battleView.Init(null /* locationEffectManager */,
                    null /* healthBar */,
                    null,
                    1, _model.State.stateId, false);
                _battleView.SetDeployEdges(DataCenter.LocationView.LeftDeployEdge, DataCenter.LocationView.RightDeployEdge);
            }
        }
    }
}
