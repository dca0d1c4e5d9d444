/*
 * Reports the deep link from StatisticSystem through GotAppLink when Init runs. When there is no
 * deep link but the attribution data has a campaign entry, it builds a query string from that data
 * instead.
 */
using System.Text;
using Elravan.Log;
using Rambo.Statistic;

namespace Rambo.Services.ModelServices.AppLinks.Concrete
{
	public class AdjustAppLinkProvider :  IAppLinkProvider 
	{
		const string _campaignKey = "adjAttrCampaign";
		
		public AdjustAppLinkProvider()
		{
		}
		
		public void Init()
		{
			string appLink = StatisticSystem.AdjustDeepLink;

			Tracer.Log("AdjustLink: " + appLink, TagType.DeepLink);

			var attrData = StatisticSystem.AdjustAttributionData;

			if (attrData != null && string.IsNullOrEmpty(appLink) && attrData.ContainsKey(_campaignKey))
			{
				// Example: entries a=1 and b=2 give "?a=1&b=2&", with a trailing ampersand and the
				// keys in the dictionary's enumeration order.
				var sb = new StringBuilder("?");
				foreach (var entry in attrData)
				{
					sb.AppendFormat("{0}={1}&", entry.Key, entry.Value);
				}
				appLink = sb.ToString();
			}
			
			Tracer.Log("Got adjust link " + appLink, TagType.DeepLink);
			GotAppLink(appLink);
		}

		public event System.Action<string> GotAppLink = delegate {};
		public void Dispose() {}
	}
}
