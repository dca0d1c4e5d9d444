/*
 * Reports a finished loading node to statistics as a loading-progress event, carrying the elapsed
 * seconds, the node's class name as the stage and whether this is the first session.
 */
using Rambo.Initialization.Abstract;
using Rambo.Statistic;
using Rambo.Statistic.Events;

namespace Rambo.Initialization
{
    class NodeFinishedStatisticNotifier
    {
        public NodeFinishedStatisticNotifier() { }

	    public void NodeFinished(LoadingNode node, int loadingTimeInSeconds)
	    {
		    if (node == null || !node.SendLoadingEvent)
			    return;

		    LoadingProgressEvent loadingProgressEvent;
		    // Nothing is sent when the statistics system does not create the event.
		    if (StatisticSystem.TryCreateEvent(out loadingProgressEvent, false))
		    {
			    loadingProgressEvent.LoadingTime = loadingTimeInSeconds;
			    loadingProgressEvent.Stage = node.GetType().Name;
			    loadingProgressEvent.IfFirstLoading = StatisticSystem.IsFirstSession;
			    StatisticSystem.SendEvent(loadingProgressEvent);
		    }
	    }
    }
}
