/*
 * Reads a parsed JSON object through the CompetitionData wrapper and checks that bool, string,
 * number and nested object fields come back with their values, including the escaped é in gameId.
 */
using lanvetor.rambo.gameData;
using Xunit;

namespace Rambo.Tests
{
	public class HaxeRuntimeTests
	{
		[Fact]
		public void StateJsonReadThroughDataWrapperGivesBackTheValues()
		{
			object competitions = haxe.Json.parse(
				"{\"spring\": {\"commonRewardCollected\": true, \"eventId\": \"spring_cup\", \"eventStartTime\": 1700000000000," +
				" \"gameId\": \"g\\u00e9 7\", \"notificationTime\": 1.5, \"statue\": {\"expiredTime\": 86400000, \"id\": \"gold\"}}," +
				" \"autumn\": {\"commonRewardCollected\": false, \"eventId\": \"autumn_cup\", \"eventStartTime\": 0, \"notificationTime\": -2}}");

			CompetitionData spring = new CompetitionData(haxe.root.Reflect.field(competitions, "spring"));
			Assert.True(spring.commonRewardCollected);
			Assert.Equal("spring_cup", spring.eventId);
			Assert.Equal(1700000000000.0, spring.eventStartTime);
			Assert.Equal("gé 7", spring.gameId);
			Assert.Equal(1.5, spring.notificationTime);
			Assert.Equal(86400000.0, spring.statue.expiredTime);
			Assert.Equal("gold", spring.statue.id);

			CompetitionData autumn = new CompetitionData(haxe.root.Reflect.field(competitions, "autumn"));
			Assert.False(autumn.commonRewardCollected);
			Assert.Equal("autumn_cup", autumn.eventId);
			Assert.Equal(-2.0, autumn.notificationTime);
			// Fields the JSON lacks come back as null for the string and the nested object.
			Assert.Null(autumn.gameId);
			Assert.Null(autumn.statue);
		}
	}
}
