using Rambo.Initialization.Abstract;
using Facebook.Unity;
using Rambo.Social;


namespace Rambo.Initialization.Tasks
{
    /// <summary>
    /// Completes after the app link request returns, or right away when the Facebook SDK is not
    /// initialized.
    /// </summary>
    public class InitFacebookTaskAsync : LoadingNodeAsync
    {
        public override string ErrorCode
        {
            get { return "FBI"; }
        }

        protected override void OnExecute()
        {            
			// The stories' icons are looked up in the assets manifest; no story URL is configured.
			var manifest = new LoadAssetsManifestTask();
			manifest.Complete = task => FacebookOpenGraph.Init(null, null, manifest.AssetsUriProvider);
			manifest.Start();
			if (FB.IsInitialized)
			{
				// The link result is ignored; the call only delays completion until the SDK
				// answers.
				FB.GetAppLink(r=>
				{
					OnTaskComplete();
				});

			}
			else
			{
				OnTaskComplete();
			}
        }

        private void OnTaskComplete()
        {
			OnComplete ();
        }
    }
}
