// Stand-in for the Google Play Games types that 007's GooglePlayGames/BasicApi interface fragments name: declarations only, nothing implements or calls them.
namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus
	{
	}

	public enum DataSource
	{
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
	}
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public enum NearbyConnectionResponseStatus
	{
	}

	public interface INearbyConnection
	{
	}

	public interface IMessageListener
	{
	}

	public interface IDiscoveryListener
	{
	}

	public struct AdvertisingResult
	{
	}

	public struct ConnectionRequest
	{
	}

	public struct EndPoint
	{
	}
}
