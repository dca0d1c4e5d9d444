/*
 * Loads the given audio bundle through the audio bundle loader instance and completes the task
 * when the loader invokes its callback.
 */
using Rambo.Initialization.Abstract;

namespace Rambo.Initialization.Tasks
{
    public class LoadAudioTaskAsync : LoadingNodeAsync
    {
        private Elravan.Audio.RamboAudioBundleLoader.Bundle _bundle;

        public LoadAudioTaskAsync(Elravan.Audio.RamboAudioBundleLoader.Bundle bundle)
        {
            _bundle = bundle;
        }

        public override string ErrorCode
        {
            get { return "LAT"; }
        }

        protected override void OnExecute()
        {
            Elravan.Audio.RamboAudioBundleLoader.Instance.Load(_bundle, () => { OnComplete(); });
        }
    }
}
