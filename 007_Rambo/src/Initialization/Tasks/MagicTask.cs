/*
 * Loading step that forces a garbage collection, starts Unity's unload of unused assets without
 * waiting on it, and collects again.
 */
using System;
using Rambo.Initialization.Tasks;
using Rambo.Initialization.Abstract;

namespace Rambo.Initialization.Tasks
{
	public class MagicTask : LoadingNode
	{
		public MagicTask()
		{
		}
		protected override float GetTotalVolume()
		{
			return 300;
		}

		public override string ErrorCode { get { return "AHALAIMAHALAI"; } }

		protected override void OnExecute()
		{
			GC.Collect();
			UnityEngine.Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}
}
