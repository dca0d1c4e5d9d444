/*
 * Feeds a JSON state into GameData and checks the typed wrappers it builds. Changes arrive as a
 * stack of path keys plus a value; Dispatch walks the keys into the matching wrapper, updates it
 * and raises that wrapper's change event. It adds or removes dictionary entries, and it returns
 * false when no wrapper takes the first key.
 */
using System.Collections.Generic;
using lanvetor.rambo.gameData;
using Xunit;

namespace Rambo.Tests
{
	public class DataWrapperTests
	{
		/// <summary>
		/// Heroes are keyed "7" and map items "0"; the wrappers expose them as int keys.
		/// </summary>
		const string State =
			"{\"self\": {\"userId\": \"u1\", \"primaryMap\": \"m1\", \"registerDate\": 5, \"randomSeed\": 1, \"sessionNumber\": 2," +
			" \"player\": {\"name\": \"Ann\", \"exp\": 10, \"rating\": 3, \"resources\": {\"bucks\": 500, \"wood\": 300}}," +
			" \"heroes\": {\"7\": {\"heroId\": 7, \"defId\": \"sniper\", \"level\": 2}}, \"globalMap\": {\"openCells\": {}}}," +
			" \"map\": {\"id\": \"m1\", \"owner\": \"u1\", \"builders\": 1, \"lastItemId\": 0, \"items\": {\"0\": {\"itemId\": 0," +
			" \"defId\": \"headquarters\", \"level\": 1, \"coords\": {\"x\": 18, \"y\": 17}, \"state\": {\"stateId\": \"idle\", \"startTime\": 0, \"endTime\": 0}}}}}";

		// The client turns a change path into a stack with the first key on top.
		static Stack<string> Path(params string[] keys)
		{
			Stack<string> path = new Stack<string>();
			// Pushes from last to first, so the first key ends on top: ("self", "player") pushes
			// "player", then "self".
			for (int i = keys.Length; i-- > 0; )
			{
				path.Push(keys[i]);
			}
			return path;
		}

		[Fact]
		public void ChangePathDispatchedIntoGameDataUpdatesTheWrapperAndRaisesItsEvent()
		{
			GameData data = new GameData(haxe.Json.parse(State));
			Assert.Equal("u1", data.self.userId);
			Assert.Equal(500, data.self.player.resources["bucks"]);
			Assert.Equal("sniper", data.self.heroes[7].defId);
			MapItem hq = data.map.items[0];
			Assert.Equal("headquarters", hq.defId);
			Assert.Equal(17, hq.coords.y);

			string changedKey = null;
			int? changedTo = null;
			data.self.player.resources.ItemChanged += (key, value) => { changedKey = key; changedTo = value; };
			// The value comes in as the double 700.0, while the dictionary and the event both give
			// the int 700.
			Assert.True(data.Dispatch(Path("self", "player", "resources", "bucks"), 700.0));
			Assert.Equal(700, data.self.player.resources["bucks"]);
			Assert.Equal("bucks", changedKey);
			Assert.Equal(700, changedTo);

			string stateId = null;
			hq.state.stateIdChanged += (value) => stateId = value;
			Assert.True(data.Dispatch(Path("map", "items", "0", "state", "stateId"), "upgrading"));
			Assert.Equal("upgrading", stateId);
			Assert.Equal("upgrading", data.map.items[0].state.stateId);

			// Starts at 0, so a 2 afterwards shows the event fired.
			int? builders = 0;
			data.map.buildersChanged += (value) => builders = value;
			data.Dispatch(Path("map", "builders"), 2);
			Assert.Equal(2, builders);
			Assert.Equal(2, data.map.builders);
		}

		[Fact]
		public void ChangeIntoADictionaryTheStateLackedAddsTheEntryAndUnknownFieldIsHandedBack()
		{
			GameData data = new GameData(haxe.Json.parse(State));
			// Absent from the JSON, yet it comes back as an empty dictionary.
			Assert.Empty(data.self.achievements);

			Assert.True(data.Dispatch(Path("self", "achievements", "firstBlood"), haxe.Json.parse("{\"lastTakenRewardLevel\": 2}")));
			Assert.Equal(2, data.self.achievements["firstBlood"].lastTakenRewardLevel);

			Assert.True(data.Dispatch(Path("self", "heroes", "8"), haxe.Json.parse("{\"heroId\": 8, \"defId\": \"medic\", \"level\": 1}")));
			Assert.Equal("medic", data.self.heroes[8].defId);
			// A null value removes the entry.
			Assert.True(data.Dispatch(Path("self", "heroes", "8"), null));
			Assert.False(data.self.heroes.ContainsKey(8));

			Stack<string> unknown = Path("nothingHere", "x");
			Assert.False(data.Dispatch(unknown, 1));
			// An unknown first key returns false and leaves both keys on the stack, first key on
			// top.
			Assert.Equal(2, unknown.Count);
			Assert.Equal("nothingHere", unknown.Peek());
		}
	}
}
