/*
 * Buffer view that plays Fire both when damaging and when buffing, and decides for each target
 * whether it is damaging; a null target switches it to Idle without calling the base.
 */
using Elravan.Audio;
using Rambo.Battle.Visualization;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Battle.View
{
	internal class StunRemovingUnit : BufferView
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
			get { return AnimationType.Fire; }
        }

		public override void SetTarget(Transform target, bool movingTarget)
		{
			if (target == null)
			{
				SwitchAnimation(AnimationType.Idle);
			}
			else
			{
				// Defense items and objects with a LocationMapItemMenuManager are never damaging;
				// any other target is damaging unless it is a unit that is not an attacker.
				_isDamaging = target.GetComponent<DefenseMapItem>() == null &&
				              target.GetComponent<LocationMapItemMenuManager>() == null;
				if (_isDamaging)
				{
					var unit = target.GetComponent<UnitView>();
					_isDamaging = unit == null || unit.IsAttacker;
				}
				base.SetTarget(target, movingTarget);
			}
		}
	}
}
