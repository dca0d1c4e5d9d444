/*
 * Preview for defense map items. While an item is selected, it shows a damage-zone ring, but only
 * when the model is range-bounded. The ring's inner and outer radii come from the model's minimum
 * and maximum range once the effect object is created. On the first map object init, it also finds
 * and sets up the item's battle view.
 */
using Elravan.Common;
using Rambo.Battle.View;
using Rambo.Extension;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using evtedor.battle;
using UnityEngine;

namespace Rambo.Views.Preview
{
    public class DefenseMapItemPreview : MapItemPreview<IMapItemModel>
    {
        /// <summary>
        /// Looked up on the first map object init. It stays null if the prefab has no
        /// DefenseMapItem child, so later inits search again.
        /// </summary>
        private DefenseMapItem _battleView;

        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);

            if (_model is IRangeBoundedModel)
            {
                if (IsThisSelected)
                {
                    // The created effect object is passed to OnRangeEffectCreated to size the
                    // ring.
                    CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
                }
                else
                {
                    DestroyEffect(EffectType.DamageZone);
                }
            }
        }

        private void OnRangeEffectCreated(GameObject effectObject)
        {
            var circleRange = effectObject.GetComponent<CircleRange>();
            if (_model is IRangeBoundedModel rangeBoundedModel)
                circleRange.SetRange(rangeBoundedModel.MinRange, rangeBoundedModel.MaxRange);
        }

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();

            if (_battleView == null)
            {
                _battleView = GetComponentInChildren<DefenseMapItem>();
                if (_battleView != null)
                {
                    // Initialized with the model's state id and no other services, then given the
                    // location's left and right deploy edges.
                    _battleView.Init(null, null, null,
                        1, _model.State.stateId);
                    _battleView.SetDeployEdges(DataCenter.LocationView.LeftDeployEdge,
                        DataCenter.LocationView.RightDeployEdge);
                }
            }
        }
    }
}
