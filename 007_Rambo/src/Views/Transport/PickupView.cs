/*
 * Shows a resource pickup vehicle and follows its view model. When collection happens, it swaps
 * the resource marker for a collect burst. If tribute is still waiting or overflowing, it brings
 * the marker back after a five-second pause. Gem rewards play their own effect.
 */
using System.Collections;
using System.Collections.Generic;
using Rambo.Fx;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Views.Transport
{
	public class PickupView : BaseTransportView<PickupViewModel>
	{
		private const float _minEffectDelay = 5f;
		private Coroutine _effectDelayCoroutine;

		public override void OnCreate()
		{
			base.OnCreate();

			ViewModel.GemReceived += GemRecieved;
			ViewModel.CollectedHandler += CollectedHandler;
		}

		private void CollectedHandler(int amount)
		{
			// The marker is removed even when nothing was gained. The burst only shows for a
			// positive amount.
			DestroyEffect(EffectType.Resource, ViewModel._resourceType);
			if (amount > 0)
			{
				ShowCollectEffect(new Dictionary<string, int> { { ViewModel._resourceType, amount } });
			}

			bool overfilled;
			// The marker only returns if there is still tribute to take or the storage overflowed.
			if (ViewModel.CanCollect(out overfilled) || overfilled)
			{
				ShowEffectDelayed();
			}
		}

		private void ShowEffectDelayed()
		{
			// Only one delay coroutine runs at a time, so several collections inside five seconds
			// restore the marker once.
			if(_effectDelayCoroutine == null)
				_effectDelayCoroutine = StartCoroutine(OnEffectDelayOver());
		}

		private IEnumerator OnEffectDelayOver()
		{
			yield return new WaitForSeconds(_minEffectDelay);
			// The field is cleared before the recheck, so a later collection can start a fresh
			// delay. The state is read again because it may have changed during the wait.
			_effectDelayCoroutine = null;
			bool overfilled;
			if (ViewModel.CanCollect(out overfilled) || overfilled)
			{
				CreateEffects(ActiveEffects);
			}
		}

		private void GemRecieved(IDataCenter dataCenter)
		{
			new GemReceivedEffect(dataCenter, this.Use<IGuiManager>()).Play(ResourceEffectsController);
		}
	}
}
