/*
 * Loads the startup asset bundles through promise chains on the shared ResourceStorage. It first
 * loads the SharedShaders and SharedTextures objects, then the required bundle list. It then
 * reports completion and only after that starts the common bundle list. A rejection earlier in the
 * chain is turned into a LoadingNodeFailedException through OnError, and Stop unloads each bundle
 * in the common list.
 */
using System.Collections.Generic;
using System.Linq;
using RSG;
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;
using Elravan.Common;
using Elravan.Resources;
using Elravan.Log;

using UnityEngine;

namespace Rambo.Initialization.Tasks
{
	public class LoadBundlesTaskAsync : LoadingNodeAsync
	{
		public LoadBundlesTaskAsync()
		{
		}

		private readonly List<string> _commonBundles = new List<string>();
		private readonly List<string> _requiredBundles = new List<string>();

		public override string ErrorCode { get { return "LBST"; } }

		protected override void OnExecute()
		{
			Tracer.Log("start loading initial bundles", TagType.LOADER);

			_requiredBundles.Add("npc");
			_requiredBundles.Add("preloads");

			_commonBundles.Add("base");
			_commonBundles.Add("battleicons");
			_commonBundles.Add("flags");
			_commonBundles.Add("playermarket");
			_commonBundles.Add("heroes1");
			_commonBundles.Add("heroes2");
			_commonBundles.Add("heroes3");
			_commonBundles.Add("heroes4");
			_commonBundles.Add("heroes5");
			_commonBundles.Add("heroes6");
			_commonBundles.Add("heroes7");
			_commonBundles.Add("heroes8");
			_commonBundles.Add("consumables1");
			_commonBundles.Add("consumables2");
			_commonBundles.Add("premium");
			_commonBundles.Add("contracts");
			_commonBundles.Add("skins");
			_commonBundles.Add("newsregular");
			_commonBundles.Add("newssingle");
			_commonBundles.Add("resources");

			// Order matters: the required bundles wait for the shared objects, and OnComplete runs
			// before LoadCommon. So the node is reported finished while the common bundles are
			// still being requested, and their promise is not returned into this chain.
			LoadShared()
			.Then((_) => LoadRequired())
			.Then(_ =>
			{
				OnComplete();
				return;
			})
			.Then(_=>LoadCommon())
			.Catch(ex => OnError(new LoadingNodeFailedException(this, exception: ex)));
		}

		protected override float GetTotalVolume()
		{
			return 4500f;
		}

		private IPromise<IEnumerable<GameObject>> LoadShared()
		{
			return RSG.Promise.Resolved().ThenAll(() => new[]
				{
					ResourceStorage.Instance.Get<GameObject>("SharedShaders").GetByPromise(),
					ResourceStorage.Instance.Get<GameObject>("SharedTextures").GetByPromise()
				});
		}

		private IPromise<IEnumerable<string>> LoadRequired()
		{
			return LoadBundlesByPromise(_requiredBundles);
		}

		private IPromise<IEnumerable<string>> LoadBundlesByPromise(IEnumerable<string> bundles)
		{
			// ThenAll starts one LoadBundleByPromise per name and resolves with all bundle results
			// once each has resolved, so two names give a two-element result.
			return RSG.Promise.Resolved().ThenAll(() => bundles.Select(ResourceStorage.Instance.LoadBundleByPromise));
		}

		private void LoadCommon()
		{
			LoadBundlesByPromise(_commonBundles);
		}

		public void Stop()
		{
			foreach(var bundle in _commonBundles)
			{
				ResourceStorage.Instance.UnLoadBundle(bundle);
			}
		}
	}
}
