/*
 * Loading step that initializes the FPS meter used by location-change statistics, with ILFMT as
 * its error code.
 */
using Rambo.Initialization.Abstract;
using Rambo.Statistic.Events;

namespace Rambo.Initialization.Tasks
{
    public class InitLocationFpsMeterTask : LoadingNode
    {
        public override string ErrorCode
        {
            get { return "ILFMT"; }
        }

        protected override void OnExecute()
        {
            LocationChangeEvent.InitFpsMeter();
        }
    }
}
