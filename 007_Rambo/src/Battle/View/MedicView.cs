/*
 * Buffer view that decides for each target whether it is damaging, which selects Fire for damaging
 * and Healing for buffing.
 */
using Rambo.Battle.Fx;
using Rambo.Battle.Visualization;
using UnityEngine;

namespace Rambo.Battle.View
{
    public class MedicView : BufferView
    {
        private bool _isDamaging;
        protected override bool IsDamaging
        {
            get { return _isDamaging; }
        }

        protected override AnimationType DamagingAnimation
        {
            get { return AnimationType.Fire; }
        }

        protected override AnimationType BuffingAnimation
        {
            get { return AnimationType.Healing; }
        }

        public override void SetTarget(Transform target, bool movingTarget)
        {
            var unit = target.GetComponent<UnitView>();
            // A target with no UnitView, or a unit that is not an attacker, counts as damaging;
            // attacking units get the healing animation.
            _isDamaging = unit == null || !unit.IsAttacker;
            base.SetTarget(target, movingTarget);
        }
    }
}
