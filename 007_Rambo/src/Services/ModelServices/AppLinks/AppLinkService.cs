/*
 * Collects deep links from the registered providers and keeps each distinct link in a static list.
 * It splits each link into an address and query parameters, then calls the handler registered for
 * that address. RegisterLinkProvider subscribes HandleLink to a provider's GotAppLink event before
 * calling its Init, so a link raised synchronously during Init still arrives here.
 * HandleStoredLinks sends every recorded link through the same path again. The "giftcampaign"
 * handler asks shared logic to apply the campaign, and on a true result it sends a statistics
 * event with the link and its attribution values.
 */
using System;
using System.Collections.Generic;
using Elravan.Log;
using Elravan.Native.DeviceInfo;
using Rambo.Services.ModelServices.AppLinks.Concrete;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Utils;

namespace Rambo.Services.ModelServices.AppLinks
{
	internal class AppLinkService : IAppLinkService
	{
		private Elravan.Native.DeviceInfo.IDeviceInfoProvider _deviceInfo;
		private const string CAMPAIGN_PARAM = "campaign";

		/// <summary>
		/// Holds one provider per concrete type T given to RegisterLinkProvider.
		/// </summary>
		private readonly Dictionary<Type, IAppLinkProvider> _providers = new Dictionary<Type, IAppLinkProvider>();
		/// <summary>
		/// Maps the address produced by ParseDeeplink to the handler that runs for it.
		/// </summary>
		private readonly Dictionary<string, Action<string, Dictionary<string, string>>> _handlers = new Dictionary<string, Action<string, Dictionary<string, string>>>();	
		/// <summary>
		/// Static, so recorded links are shared by every instance of this service and outlive its
		/// disposal; a link is stored once, however often it arrives.
		/// </summary>
		private static readonly List<string> _links = new List<string>();
		private ISharedLogic _logic;

		public AppLinkService(ISharedLogic logic)
		{
			_logic = logic;
			InitHandlers();
		}

		private void InitHandlers()
		{
			// A "giftcampaign" link must carry a "campaign" parameter; without it the link is
			// logged and ignored. The other four parameters are optional and become null
			// when absent.
			_handlers.Add("giftcampaign", (link, parameters) =>
			{
				if (!parameters.ContainsKey(CAMPAIGN_PARAM))
				{
					Tracer.LogWarning("Icorrect deeplink!! " + link, Elravan.Log.TagType.ERROR);
					return;
				}
				ApplyDeepLinkCampaign(link, parameters[CAMPAIGN_PARAM], parameters.ContainsKey("deviceid") ? parameters["deviceid"] : null, parameters.ContainsKey("campaignid") ? parameters["campaignid"] : null, parameters.ContainsKey("creative") ? parameters["creative"] : null, parameters.ContainsKey("publisher") ? parameters["publisher"] : null);
			});
		}

		/// <summary>
		/// A type that is already registered is rejected before the factory runs, so no second
		/// instance is created or initialized.
		/// </summary>
		public void RegisterLinkProvider<T>(Func<T> factory) where T : IAppLinkProvider
		{
			Type type = typeof(T);
			if (_providers.ContainsKey(type))
			{
				Tracer.LogWarning("An Attempt to register AppLinkProvider that has been already registered. Type: " + type, Elravan.Log.TagType.ERROR);
				return;
			}

			T instance = factory();
			// The subscription must come before Init, because the intent and test providers raise
			// GotAppLink inside Init itself.
			instance.GotAppLink += HandleLink;
			_providers.Add(type, instance);
			instance.Init();
		}

		public void HandleStoredLinks()
		{
			// Each stored link is already in _links, so HandleLink does not add to the list while
			// it is being enumerated here.
			foreach (string link in _links)
				HandleLink(link);
		}

		private void HandleLink(string link)
		{
			if (string.IsNullOrEmpty(link))
				return;

			// A link is recorded before it is parsed, so malformed links are replayed by
			// HandleStoredLinks too.
			if (!_links.Contains(link))
				_links.Add(link);

			Tracer.Log("Handle deep link: " + link + "\n ", Elravan.Log.TagType.FB);

			string address;
			Dictionary<string, string> parameters = ConvertDeeplinkToParameters(link, out address);

			if (string.IsNullOrEmpty(address))
			{
				Tracer.LogWarning("Icorrect deeplink!! " + link, Elravan.Log.TagType.ERROR);
				return;
			}

			Tracer.Log("Try handle deeplink method " + address, Elravan.Log.TagType.FB);
			Action<string, Dictionary<string, string>> handler;
			// An address with no registered handler is logged above and then dropped without a
			// warning.
			if (_handlers.TryGetValue(address, out handler) && handler != null)
				handler(link, parameters);
		}

		public void Dispose()
		{
			foreach (KeyValuePair<Type, IAppLinkProvider> pair in _providers)
				pair.Value.Dispose();

			_handlers.Clear();
		}

		/// <summary>
		/// Shields callers from parser exceptions: on an exception it logs and returns null instead
		/// of a parameter map.
		/// </summary>
		private Dictionary<string, string> ConvertDeeplinkToParameters(string url, out string address)
		{
			address = string.Empty;
			Dictionary<string, string> parsedQuery;

			try
			{
				parsedQuery = Utils.Utils.ParseDeeplink(url, out address);
			}
			catch (Exception exception)
			{
				Tracer.LogError("Unexpected exception during deepLink ConvertDeeplinkToParameters()" + exception, Elravan.Log.TagType.ERROR);
				return null;
			}

			return parsedQuery;
		}

		private void ApplyDeepLinkCampaign(string attributionData, string campaign, string deviceId, string campaignId, string creative, string publisher) 
		{
			Tracer.Log("Apply deeplink campaign " + campaign, Elravan.Log.TagType.FB);
			try
			{
				// The bool passed to the callback decides whether the statistics event is sent.
				// Only exceptions thrown during this call itself are caught below.
				_logic.Commands.ApplyDeepLinkCampaign(campaign, r => OnDeepLinkCampaignApplied(r, attributionData, campaign, deviceId, campaignId, creative, publisher));
			}
			catch (Exception e)
			{
				Tracer.LogError("Error while applying deep link! Link: " + attributionData + Environment.NewLine + e, Elravan.Log.TagType.ERROR);
			}
		}

		private void OnDeepLinkCampaignApplied(bool result, string attributionData, string campaign, string deviceId, string campaignId, string creative, string publisher) 
		{
			if (!result) 
			{
				string error = "Can't apply link: " + attributionData;
				Tracer.LogWarning(error, Elravan.Log.TagType.ERROR);
				return;
			}

			GetDeepLinkCampaignEvent evt;
			// If no event can be created, the successful application is left unreported.
			if (StatisticSystem.TryCreateEvent(out evt))
			{
				evt.DPUrl = attributionData;
				evt.DPCampaign = campaign;
				evt.DeviceId = deviceId;
				// The optional "campaignid", "creative" and "publisher" link parameters map onto
				// the Remerge fields, and may be null.
				evt.RemergeCampaign = campaignId;
				evt.RemergeCreative = creative;
				evt.RemergePublisher = publisher;
				StatisticSystem.SendEvent(evt);
			}
		}

	}
}
