/*
 * Loads data for a list of player ids. A subclass creates rating tasks, a queue runs them one at a
 * time and keeps going after errors, and once the queue completes each id is mapped to its data,
 * with ids that have none dropped. The result goes to the caller through a cancelable wrapper.
 * PlayersInfoLoader uses a single player-info task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Clans.Data;
using Rambo.Server;
using Rambo.Social;

namespace Rambo.Services.ModelServices
{
	public abstract class PlayersDataLoader<TPlayerData> where TPlayerData : PlayerGameData
	{
		private readonly string[] _players;

		protected PlayersDataLoader(string[] players)
		{
			_players = players;
		}

		private static void OnError(IRatingTask task)
		{
			Tracer.LogWarning(string.Format("Error requesting top: {0}", task.GetType().Name),
				TagType.Assets);
		}

		private IEnumerable<TPlayerData> GetPlayersData()
		{
			// Deferred LINQ: GetPlayerData runs again each time the returned sequence is
			// enumerated.
			return _players.Select(GetPlayerData).Where(data => data != null);
		}

		protected abstract TPlayerData GetPlayerData(string player);

		protected abstract IEnumerable<IRatingTask> CreateTasks(string[] players);

		/// <summary>
		/// Tasks are queued and both handlers are attached before Start. Cancelling the returned
		/// object stops the queue at once. Errors are only logged, so the callback still receives
		/// whatever data did arrive.
		/// </summary>
		public ICancelable Load(Action<IEnumerable<TPlayerData>> callback)
		{
			var loadingQueue = new Elravan.Common.TaskQueue<IRatingTask>(1, Elravan.Common.TaskQueueMode.ContinueOnError);
			var cancelable = new CancelableAction<IEnumerable<TPlayerData>>(callback,
				() => loadingQueue.StopImmediately());

			foreach (var t in CreateTasks(_players))
				loadingQueue.Add(t);

			loadingQueue.Error += OnError;
			loadingQueue.Complete += task => cancelable.Handle(GetPlayersData());
			loadingQueue.Start();

			return cancelable;
		}
	}

	public class PlayersInfoLoader : PlayersDataLoader<PlayerGameData>
	{
		/// <summary>
		/// Set in CreateTasks, so GetPlayerData depends on Load having created the tasks first.
		/// </summary>
		private LoadPlayerInfoTask _playerInfoTask;

		public PlayersInfoLoader(string[] players) : base(players)
		{
		}

		/// <summary>
		/// An id with no result from the task is logged as an error and becomes null, which
		/// GetPlayersData then filters out.
		/// </summary>
		protected override PlayerGameData GetPlayerData(string player)
		{
			PlayerInfoResult playerInfo;
			if (_playerInfoTask.PlayerInfos.TryGetValue(player, out playerInfo))
				return new PlayerGameData(player, playerInfo);
			Tracer.LogError("No player info received for userId = " + player, TagType.Assets);
			return null;
		}

		protected override IEnumerable<IRatingTask> CreateTasks(string[] players)
		{
			_playerInfoTask = new LoadPlayerInfoTask(players);
			yield return _playerInfoTask;
		}
	}
}
