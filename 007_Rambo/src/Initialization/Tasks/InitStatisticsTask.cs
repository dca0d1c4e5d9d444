/*
 * Sets up the statistics system with the plugins task's device info, or null when no plugins task
 * is given. It then starts the system without a user id and sends a session init event once
 * InitDone fires. Stop detaches that handler if initialization never finished.
 */
using Elravan.Common;
using Rambo.Configuration;
using Rambo.Initialization.Abstract;
using Rambo.Statistic;

namespace Rambo.Initialization.Tasks
{
    public class InitStatisticsTask : LoadingNode
    {
        private readonly InitPluginsTask _initPluginsTask;

        public InitStatisticsTask(InitPluginsTask initPluginsTask)
        {
            _initPluginsTask = initPluginsTask;
        }

        protected override void OnExecute()
        {
            StatisticSystem.Setup(_initPluginsTask != null ? _initPluginsTask.DeviceInfo : null);

            // Subscribing before InitWithUserId also catches an InitDone raised during that call.
            StatisticSystem.InitDone += SendInitEvent;
            StatisticSystem.InitWithUserId(null);
        }

        private void SendInitEvent()
        {
            StatisticSystem.InitDone -= SendInitEvent;

            TrackEventRequest eventRequest;

            // A first session sends SessionFirstInitEvent and any other session sends
            // SessionInitEvent; when TryCreateEvent fails, nothing is sent and no version is
            // stamped.
            if(StatisticSystem.IsFirstSession)
            {
                Statistic.Events.SessionFirstInitEvent initEvent;
                if (!StatisticSystem.TryCreateEvent(out initEvent, true)) return;
                eventRequest = initEvent;
            }
            else
            {
                Statistic.Events.SessionInitEvent initEvent;
                if (!StatisticSystem.TryCreateEvent(out initEvent, true)) return;
                eventRequest = initEvent;
            }
            
            eventRequest.ClientVersion = Config.Instance.Version;

            StatisticSystem.SendEvent(eventRequest);
        }

        public void Stop()
        {
            StatisticSystem.InitDone -= SendInitEvent;
        }
    }
}
