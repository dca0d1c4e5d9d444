/*
 * Turns the stored AppsFlyer attribution JSON into one app link string, which it raises through
 * GotAppLink. Empty data raises nothing. A "link" field takes priority. Otherwise, when the
 * campaign key is present, every field is rebuilt as a query string that starts with ? and puts &
 * after each key=value pair, including the last. Failing both, the raw JSON is passed on
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using Elravan.Log;

namespace Rambo.Services.ModelServices.AppLinks.Concrete
{
	public class AppsflyerAppLinkProvider : IAppLinkProvider
	{
		private const string _campaignKey = "dlcampaign";

		/// <summary>
		/// The empty default delegate lets Init raise the event without a null check.
		/// </summary>
		public event Action<string> GotAppLink = delegate { };

		public void Init()
		{
			string attributionData = AppsFlyerTrackerCallbacks.AttributionData;

			if (string.IsNullOrEmpty(attributionData))
			{
				return;
			}

			Tracer.Log("AttributionData " + AppsFlyerTrackerCallbacks.AttributionData);

			var parameters = JsonReader.Deserialize<Dictionary<string, object>>(attributionData);
			if (parameters != null)
			{
				if (parameters.ContainsKey("link"))
				{
					attributionData = parameters["link"].ToString();
				}
				else if (parameters.ContainsKey(_campaignKey))
				{
					var builder = new StringBuilder("?");
					foreach (var parameter in parameters)
					{
						builder.AppendFormat("{0}={1}&", parameter.Key, parameter.Value);
					}
					attributionData = builder.ToString();
				}
			}
			GotAppLink(attributionData);
		}

		public void Dispose()
		{
		}
	}
}
