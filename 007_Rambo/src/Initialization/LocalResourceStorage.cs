/*
 * Implements IResourceStorage by wrapping each requested asset name in a LocalResource<T>.
 */
using System;
using Elravan.Common.Resources;
using Elravan.Resources;
using UnityEngine;

namespace Rambo.Initialization
{
	public class LocalResourceStorage : IResourceStorage
	{
		/// <summary>
		/// Each call builds a new LocalResource&lt;T&gt; for the name, so two calls with the same
		/// name give two distinct resource objects; nothing is cached here.
		/// </summary>
		public IResource<T> Get<T>(string assetName) where T : UnityEngine.Object
		{
			return new LocalResource<T>(assetName);
		}

		public RSG.IPromise<T> GetPromise<T>(string assetName) where T : UnityEngine.Object
		{
			throw new System.NotImplementedException();
		}

		public void LoadBundle(string bundleName, Action<string> bundleLoaded, Action<string, float> bundleLoadingProgress)
		{
			throw new NotImplementedException();
		}

		public void LoadBundle(string bundleName, Action<string> bundleLoaded)
		{
			throw new NotImplementedException();
		}

		public void UnLoadBundle(string bundleName)
		{
			throw new NotImplementedException();
		}

		public long GetBundleSize(string bundleName)
		{
			throw new NotImplementedException();
		}
	}
}
