/*
 * Reads the URI the app was launched with and, when it is an absolute URI for the one accepted
 * host and carries a campaign parameter, asks the shared game logic to apply that deep-link
 * campaign. It depends on two earlier loading tasks: the plugins task supplies the device info
 * that yields the launch URI, and the shared-logic task supplies the command interface. A
 * successful apply is reported as a statistics event with the raw URL and optional tracking
 * parameters. A failure is logged and recorded as a custom Crashlytics exception. Complete is
 * raised at the end of Start in every case and Error is never raised, so nothing here holds back
 * or fails the loading sequence.
 */
using System;
using Facebook.Unity;
using Fabric.Crashlytics;
using UnityEngine;
using Elravan.Auth;
using Elravan.Common;
using Elravan.Log;
using Elravan.Locale;
using Rambo;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Statistic.Events;
using Rambo.Utils;
using Rambo.Statistic;

namespace Assets.Scripts.Rambo.Initialization.Tasks
{
    class InitDeepLinkCampaignTask : global::Rambo.Initialization.ILoadingTask
    {
		#region Constructors
		
		public InitDeepLinkCampaignTask(global::Rambo.Initialization.Tasks.InitPluginsTask initPluginsTask, global::Rambo.Initialization.Tasks.InitSharedLogicTask sharedLogicTask)
        {
			_initPluginTask = initPluginsTask;
            _initSharedLogicTask = sharedLogicTask;
        }
		
		#endregion
		#region Properties
		#region ILoadingTask Members

		public Action<global::Rambo.Initialization.ILoadingTask> Complete { get; set; }
		public Action<global::Rambo.Initialization.ILoadingTask> Error { get; set; }
        public string ErrorCode
        {
            get
            {
                return "DPLN";
            }
        }

        public int Priority { get; private set; }

        public int Weight
        {
            get { return 0; }
        }

        public float Progress
        {
            get { return -1.0f; }
        }

        public string LoadingText
        {
            get { return null; }
        }

        public string ErrorMsg { get; private set; }

        public bool SendLoadingEvent { get; private set; }

        #endregion
		#endregion
        #region Methods
        #region ILoadingTask Members

        public void Start()
        {
            // Both earlier tasks must have produced their objects; if either is null, the whole
            // deep-link step is skipped and the task just completes.
            if (_initPluginTask.DeviceInfo != null 
                && _initSharedLogicTask.Logic != null)
            {
                string url = _initPluginTask.DeviceInfo.getLauncherURI();
                Uri uri;
                // TryCreate with UriKind.Absolute rejects relative or malformed strings without
                // throwing. The host test lower-cases the host first, so a host that differs only
                // in case is still accepted.
                if (!string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out uri))
                {
                    if (uri.Host.ToLower() == "remerge")
                    {
                        // Parameters are parsed from a lower-cased copy of the URL, which is why
                        // every key below is looked up in lower case; the original url is still
                        // what goes into the message and the event.
                        var stats = global::Rambo.Utils.Utils.ParseURI(url.ToLower());

                        if (stats.ContainsKey("campaign"))
                        {
                            string campaing = stats["campaign"];
                            bool applyingSucceeded = false;

                            // The message is built before the call so it is ready for the failure
                            // path; an exception only appends its own text to it.
                            ErrorMsg = "Failed to apply the campaign:" + campaing + ", url:" + url;
                            try
                            {
                                _initSharedLogicTask.Logic.Commands.ApplyDeepLinkCampaign(campaing, (r) =>
                                {
                                    applyingSucceeded = r;
                                });
                            }
                            catch (Exception exception)
                            {
                                ErrorMsg += " message:" + exception.Message;
                            }

                            // The flag is read as soon as the command returns, so success counts
                            // only if the callback has already run with true. An exception from
                            // the command leaves the flag false unless the callback set it first.
                            if (applyingSucceeded == false)
                            {
                                Debug.LogWarning(ErrorMsg);
                                Crashlytics.RecordCustomException(ErrorCode, ErrorMsg, Environment.StackTrace);
                            }
                            else
                            {
                                GetDeepLinkCampaignEvent getDeepLinkCampaignEvent = StatisticSystem.CreateEvent<GetDeepLinkCampaignEvent>(false);

                                getDeepLinkCampaignEvent.DPUrl = url;
                                getDeepLinkCampaignEvent.DPCampaign = campaing;
                                // Each optional tracking parameter that is absent from the URL is
                                // sent as null.
                                getDeepLinkCampaignEvent.DeviceId = stats.ContainsKey("deviceid") ? stats["deviceid"] : null;
                                getDeepLinkCampaignEvent.RemergeCampaign = stats.ContainsKey("campaignid") ? stats["campaignid"] : null;
                                getDeepLinkCampaignEvent.RemergeCreative = stats.ContainsKey("creative") ? stats["creative"] : null;
                                getDeepLinkCampaignEvent.RemergePublisher = stats.ContainsKey("publisher") ? stats["publisher"] : null;

                                StatisticSystem.SendEvent(getDeepLinkCampaignEvent);
                            }
                        }
                    }
                }
            }

            if (Complete != null)
                Complete(this);
        }

		public void Stop()
		{
		}

		#endregion
		#endregion
		#region Fields
		private global::Rambo.Initialization.Tasks.InitPluginsTask _initPluginTask;
        private global::Rambo.Initialization.Tasks.InitSharedLogicTask _initSharedLogicTask;		
		#endregion
	}
}
