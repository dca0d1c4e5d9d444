/*
 * Map item view for a weapon storage that shows a mutator sign above it while the storage is not
 * expired. The sign is created in Init and removed when the model's state becomes expired or the
 * player confirms removal of the expiring item.
 */
using Rambo.Fx;
using Rambo.Extension;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Common;
using Elravan.Common;
using UnityEngine;

namespace Rambo.Views
{
	public class WeaponStorageView : MapItemView<WeaponStorageModel>
	{
		public override void Init(IMapItemModel model, ITickScheduler tickScheduler, IDataCenter dataCenter, IGuiManager guiManager, bool swappable)
		{
			base.Init(model, tickScheduler, dataCenter, guiManager, swappable);

			_model.StateChanged += OnModelStateChanged;

			InitSign();
		}

		private void OnModelStateChanged(int itemId)
		{
			if(_model.State.IsExpired())
			{
				DestroySignEffect();
			}
		}

		/// <summary>
		/// The handler is unsubscribed before the base disposal, and the null check covers a view
		/// disposed before Init set the model.
		/// </summary>
		protected override void OnDispose()
		{
			if(_model != null)
			{
				_model.StateChanged -= OnModelStateChanged;
			}

			base.OnDispose();
		}

		protected override void OnRemoveExpiringItemConfirmed()
		{
			DestroySignEffect();
			base.OnRemoveExpiringItemConfirmed();
		}

		private void DestroySignEffect()
		{
			DestroyEffect(EffectType.Mutator);
		}

		private void InitSign()
		{
			CreateEffect(EffectType.Mutator, (GameObject fx) =>
				{
					// The effect loads through a callback, so the view may already be destroyed,
					// which is Unity's null comparison, or the storage may have expired by then.
					// In either case the sign is removed instead of shown.
					if (this == null || _model.State.IsExpired())
					{
						DestroySignEffect();
						return;
					}
					var sign = fx.GetComponent<UnitSignEffect>();
					// The mutator definition is looked up by the model's unitMutatorId, and its
					// unitId selects what the sign shows.
					sign.SetActive(DataCenter.Defs.unitMutators[_model.Def.unitMutatorId].unitId);
				});
		}
	}
}
