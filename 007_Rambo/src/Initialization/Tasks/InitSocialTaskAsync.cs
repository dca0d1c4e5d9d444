/*
 * Initializes the social manager and completes when it reports Initialized. From then on the task
 * also listens for friend invitations and turns Facebook invite responses into a statistics event.
 * Stop removes both handlers, including the invitation handler that otherwise stays attached after
 * completion.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Log;
using Rambo.Initialization.Abstract;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Elravan.Social;
using UnityEngine;
using Facebook.Unity;

namespace Rambo.Initialization.Tasks
{
	public class InitSocialTaskAsync : LoadingNodeAsync
	{
        public InitSocialTaskAsync()
        {
            
        }

        protected override float GetTotalVolume()
        {
            return 1200f;
        }

        protected override void OnExecute()
        {
            // The stored invited-friends entry is cleared on every run of this task.
            PlayerPrefs.DeleteKey("invitedFriends");
			SocialManager.Instance.Initialized += OnSocialInitialized;
			SocialManager.Instance.Init();
        }

        public override string ErrorCode
        {
            get
            {
                return "InitSocial";
            }
        }

        public void Stop()
        {
			SocialManager.Instance.Initialized -= OnSocialInitialized;
			SocialManager.Instance.FriendsInvited -= OnFriendsInvited;
        }

		private void OnSocialInitialized()
        {
			SocialManager.Instance.Initialized -= OnSocialInitialized;
			// The invitation handler is attached only after initialization and remains attached
			// past OnComplete until Stop.
			SocialManager.Instance.FriendsInvited += OnFriendsInvited;


			UncaughtExceptionManager.InitSocial(SocialManager.Instance);

            OnComplete();
        }

        private void OnFriendsInvited(SocialPlatform platform, object result)
        {
            // Only Facebook results with a value are processed; the result is expected to be a
            // JSON string.
            if (platform != SocialPlatform.Facebook || result == null)
            {
                return;
            }
                
            try
            {
                var resultObj = JsonReader.Deserialize<Dictionary<string, object>>(result as string);
                if (resultObj.ContainsKey("request") && resultObj.ContainsKey("to"))
                {
                    // Example: a to value of "11,22" yields two recipient ids. Split on an empty
                    // value returns one empty entry, so the IsNullOrEmpty test is what sends an
                    // empty list to the log.
                    var receipientsIds = resultObj["to"].ToString().Split(',');
                    if (!string.IsNullOrEmpty(resultObj["to"].ToString()) && receipientsIds != null && receipientsIds.Length > 0)
                    {
                        RequestSentEvent myEvent = new RequestSentEvent();
                        myEvent.SetIds(receipientsIds);
                        
                        FB.LogAppEvent("invitation request FB");
                        StatisticSystem.FBInviteEvent(myEvent);
                    }
                    else
                    {
                        Tracer.Log ("No friends invited", TagType.ErrorHandled);
                    }
                }
            }
            catch (Exception)
            {
                // An exception from parsing or sending is logged here rather than propagated out
                // of the handler.
                Tracer.Log("Failed to parse invite friends response", TagType.ErrorHandled);
            }
        }
    }
}
