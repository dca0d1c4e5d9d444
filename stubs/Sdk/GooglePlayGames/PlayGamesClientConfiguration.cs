// Stand-in for Google Play Games' client configuration, its builder and UIStatus (GooglePlayGames.BasicApi).
namespace GooglePlayGames.BasicApi
{
	public enum UIStatus
	{
		Valid = 1,
		InternalError = -2,
		NotAuthorized = -3,
		VersionUpdateRequired = -4,
		Timeout = -5,
		UserClosedUI = -6,
	}

	public class PlayGamesClientConfiguration
	{
		public bool IsRequestingAuthCode { get; private set; }

		public bool IsForcingRefresh { get; private set; }

		public bool IsRequestingIdToken { get; private set; }

		public class Builder
		{
			private readonly PlayGamesClientConfiguration _configuration = new PlayGamesClientConfiguration();

			public Builder RequestServerAuthCode(bool forceRefresh)
			{
				_configuration.IsRequestingAuthCode = true;
				_configuration.IsForcingRefresh = forceRefresh;
				return this;
			}

			public Builder RequestIdToken()
			{
				_configuration.IsRequestingIdToken = true;
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				// Build returns this object, still changed by later calls; Play Games builds a new
				// one.
				return _configuration;
			}
		}
	}
}
