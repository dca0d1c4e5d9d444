// Stand-in for AppsFlyer's tracker callbacks: no install attribution ever arrives.
public class AppsFlyerTrackerCallbacks
{
	public static string AttributionData { get; private set; }
}
