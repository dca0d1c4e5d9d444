/*
 * Base for effect holders that fetch assets from the shared ResourceStorage; both helpers return
 * null when nothing is found, and GetComponent loads the GameObject prefab and then reads the
 * component off it.
 */
using System;

using UnityEngine;
using Elravan.Common.Resources;
using Elravan.Resources;

namespace Rambo.Battle
{
	public abstract class LoadedEffects
	{
		protected LoadedEffects()
		{
		}

		protected T GetAsset<T>(string resourceName) where T : UnityEngine.Object
		{
			var promise = ResourceStorage.Instance.Get<T>(resourceName);
			return promise == null ? null : promise.Asset;
		}

		protected T GetComponent<T>(string resourceName) where T : UnityEngine.Component
		{
			var go = GetAsset<GameObject>(resourceName);
			return go == null ? null : go.GetComponent<T>();
		}
	}
}
