/*
 * One-shot web request. Load creates a GameObject that hosts a coroutine polling a WWW download
 * each frame. The outcome goes to the events first and then to the virtual hooks. Dispose then
 * releases the WWW, clears both events and destroys the host object. The events must be subscribed
 * before Load.
 */
using System;
using System.Collections;

using UnityEngine;

namespace Rambo.Gui.Controllers.TermsOfUse
{
	internal class UnityProvider : MonoBehaviour { }

	public class UnityRequest : IDisposable
	{
		public readonly string Url;
		public readonly float TimeOut;
		private UnityProvider _unity;
		private bool _disposed;
		private WWW _www;

		public UnityRequest(string url, float timeOut)
		{
			Url = url;
			TimeOut = timeOut;
		}

		public event Action<string> Error;
		public event Action<byte[]> Success;

		public void Load()
		{
			var go = new GameObject();
			_unity = go.AddComponent<UnityProvider>();
			_unity.StartCoroutine(LoadWww());
		}
		
		private IEnumerator LoadWww()
		{
			_www = new WWW(Url);
			// Unscaled time keeps the timeout running even when Time.timeScale is 0.
			var startTime = Time.unscaledTime;
			while (!_www.isDone)
			{
				if (Time.unscaledTime - startTime > TimeOut)
				{
					ErrorHandler("Timeout");
					yield break;
				}

				yield return null;
			}

			if (_www.error != null)
			{
				ErrorHandler(_www.error);
				yield break;
			}

			SuccessHandler(_www.bytes);
		}

		protected void ErrorHandler(string err)
		{
			if (Error != null) Error(err);
			OnError(err);
			Dispose();
		}

		protected void SuccessHandler(byte[] result)
		{
			// Event subscribers run before the subclass hook.
			if (Success != null) Success(result);
			OnSuccess(result);
			Dispose();
		}

		protected virtual void OnError(string err)
		{
		}

		protected virtual void OnSuccess(byte[] result)
		{
		}

		protected virtual void OnDispose()
		{
		}

		public void Dispose()
		{
			// Repeat calls return early; this matters when a subclass calls ErrorHandler inside
			// OnSuccess, since SuccessHandler then disposes a second time.
			if (_disposed) return;
			_disposed = true;

			if (_www != null)
			{
				_www.Dispose();
				_www = null;
			}

			Success = null;
			Error = null;

			// The host object is the one created in Load.
			UnityEngine.Object.Destroy(_unity.gameObject);

			OnDispose();
		}
	}
}
