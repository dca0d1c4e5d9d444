/*
 * Combines the meshes under a parent for static batching, then starts unloading unused assets.
 * Update polls until that unload finishes, then destroys the helper object and runs the completion
 * callback. A null parent skips the combine but still waits.
 */
using System;
using UnityEngine;

namespace Rambo.Views
{
	public class StaticBatcher : MonoBehaviour
	{
		private Action _onComplete;
		private AsyncOperation _unload;

		public static StaticBatcher Batch(Transform parent, Action onComplete)
		{
			var gameObject = new GameObject("ObstacleBatcher");
			var result = gameObject.AddComponent<StaticBatcher>();
			result.StartBatching(parent, onComplete);
			return result;
		}

		protected void StartBatching(Transform parent, Action onComplete)
		{
			_onComplete = onComplete;
			if (parent != null)
			{
				StaticBatchingUtility.Combine(parent.gameObject);
			}
			_unload = Resources.UnloadUnusedAssets();
		}

		void Update()
		{
			if (_unload == null || !_unload.isDone)
			{
				return;
			}
			_unload = null;
			Destroy(gameObject);
			if (_onComplete != null)
			{
				_onComplete();
			}
		}
	}
}
