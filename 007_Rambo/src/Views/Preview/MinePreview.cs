/*
 * Shows a damage-zone range circle while this mine preview is selected and removes it on deselect.
 * Once the effect object exists, its CircleRange gets the model's minimum and maximum range, but
 * only when the model is a defense model.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Rambo.Battle.View;
using Rambo.Fx;
using Rambo.Models;

namespace Rambo.Views.Preview
{
	public class MinePreview : MapItemPreview<IMapItemModel>
	{
		private SniperTower _battleView;

		public MinePreview() {}

		public override void SwitchState(bool clear=false)
		{
			base.SwitchState(clear);

			if(IsThisSelected)
			{
				CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
			}
			else
			{
				DestroyEffect(EffectType.DamageZone);
			}
		}

		private void OnRangeEffectCreated(GameObject effectObject)
		{
			var circle = effectObject.GetComponent<CircleRange>();
			IDefenseModel model = this._model as IDefenseModel;

			if (model != null) {
				circle.SetRange(model.MinRange, model.MaxRange);
			}
		}
	}
}
