/*
 * Refreshes a boat's per-resource effects as resources are collected. Each ResourceCollected event
 * removes that resource's marker and plays the grab effects. If some of the resource is still
 * pending, the markers are restored after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using Rambo.Fx;
using Rambo.Views.Common;

namespace Rambo.Views.Transport
{
	class BoatView : BaseTransportView<BoatViewModel>
	{
		const float _minEffectDelay = 5f;

		/// <summary>
		/// Holds one pending delay per resource, so a repeated collection during the delay starts
		/// no second coroutine; the entry is removed when the delay ends.
		/// </summary>
		Dictionary<string, UnityEngine.Coroutine> _resourceDelayCoroutines;

		public BoatView() 
		{
			_resourceDelayCoroutines = new Dictionary<string, UnityEngine.Coroutine>();
		}
		
		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			ViewModel.ResourceCollected += ResourceCollected;
		}
		
		void ResourceCollected(string resource, int amount)
		{
			DestroyEffect(EffectType.Resource, resource);
			ShowCollectEffect(new Dictionary<string, int>{ { resource, amount } });
			if (ViewModel.ContainsResource(resource))
			{
				ShowEffectDelayed(resource);
			}
		}

		void ShowEffectDelayed(string resource)
		{
			if (!_resourceDelayCoroutines.ContainsKey(resource))
			{
				_resourceDelayCoroutines.Add(resource, StartCoroutine(OnEffectDelayOver(resource)));
			}
		}

		IEnumerator OnEffectDelayOver(string resource)
		{
			yield return new UnityEngine.WaitForSeconds(_minEffectDelay);

			if (ViewModel.ContainsResource(resource))
			{
				CreateEffects(ActiveEffects);
			}

			_resourceDelayCoroutines.Remove(resource);
		}

		protected override void OnDispose()
		{
			base.OnDispose();
		}
	}
}
