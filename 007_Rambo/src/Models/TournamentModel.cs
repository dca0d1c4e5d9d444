/*
 * Tracks the player's tournament and its current season from game data and turns their changes
 * into events. SeasonStarted fires when currentChanged delivers a non-null season, SeasonEnded
 * fires whenever a season with a result is observed, and SeasonCleared fires when the season
 * becomes null. If the tournament is not yet in the data, the model waits for tournamentChanged.
 * State is derived on every read. CheckTournamentEnd keeps at most one end command pending at a
 * time.
 */
using System;
using Rambo.ServcieContainer;
using lanvetor;
using lanvetor.rambo.gameData;
using System.Linq;
using Elravan.Server;

namespace Rambo.Models
{
	public class TournamentModel : ModelBase
	{
		private Tournament _tournament;
		private TournamentSeason _season;
		private bool _endServiceSended;

		public TournamentModel()
		{
		}

		public event Action SeasonStarted;
		public event Action SeasonCleared;
		public event Action SeasonEnded;

		public enum TournamentState
		{
			MinLevel,
			NotStarted,
			InProgress,
			Ended
		}

		/// <summary>
		/// Checks run in order, so a player below the minimum level gets MinLevel even with a
		/// finished season. Next, missing data gives NotStarted, and a set result gives Ended.
		/// </summary>
		public TournamentState State
		{
			get
			{
				int playerLevel = DataCenter.PlayerModel.Level;
				if (playerLevel < Logic.Defs.tournament.minPlayerLevel)
				{
					return TournamentState.MinLevel;
				}

				if (_tournament == null || _season == null)
				{
					return TournamentState.NotStarted;
				}
				
				if (_season.result != null)
				{
					return TournamentState.Ended;
				}

				return TournamentState.InProgress;
			}
		}

		/// <summary>
		/// A tournament counts as a rating tournament when it has no previous score.
		/// </summary>
		public bool IsRatingTournament
		{
			get { return _tournament != null && !_tournament.previousScore.HasValue; }
		}

		public int League
		{
			get { return _tournament != null ? _tournament.league : 0; }
		}

		/// <summary>
		/// Copies the opponents into a new array on each call; returns null without a season.
		/// </summary>
		public string[] Opponents
		{
			get { return _season != null ? _season.opponents.ToArray() : null; }
		}

		protected override void OnDataInited(GameData gameData)
		{
			base.OnDataInited(gameData);
			if (gameData.self.tournament != null)
			{
				OnTournamentInited(gameData.self.tournament);
			}
			else
			{
				gameData.self.tournamentChanged += OnTournamentInited;
			}

			// The player's data comes anew (self) with each switch back to his own map: its
			// tournament is taken again from it, the earlier one let go.
			gameData.selfChanged -= OnSelfChanged;
			gameData.selfChanged += OnSelfChanged;
		}

		private void OnSelfChanged(PlayerData self)
		{
			// The old tournament is unhooked before re-init, so it stops raising season events
			// once OnDataInited binds the new one.
			if (_tournament != null)
			{
				_tournament.currentChanged -= OnTournamentSeasonChanged;
				_tournament.currentChanged -= InvokeTournamentStart;
			}
			OnDataInited(Logic.Data);
		}

		/// <summary>
		/// Unhooks itself from tournamentChanged, so it runs once per init. An already-present
		/// season is handled directly because currentChanged will not fire for it, and
		/// SeasonStarted is not raised in that case.
		/// </summary>
		void OnTournamentInited(Tournament tournamentData)
		{
			Logic.Data.self.tournamentChanged -= OnTournamentInited;
			this._tournament = tournamentData;
			_tournament.currentChanged += OnTournamentSeasonChanged;
			_tournament.currentChanged += InvokeTournamentStart;
			if (_tournament.current != null)
			{
				OnTournamentSeasonChanged(_tournament.current);
			}
		}

		void InvokeTournamentStart(TournamentSeason seasonData)
		{
			if (seasonData == null)
			{
				return;
			}

			if (SeasonStarted != null)
			{
				SeasonStarted();
			}
		}

		void OnTournamentSeasonChanged(TournamentSeason seasonData)
		{
			if (_season != null)
			{
				_season.resultChanged -= OnResultChanged;
			}

			_season = seasonData;
			if (_season != null)
			{
				_season.resultChanged += OnResultChanged;
				// Calling the result handler right away means a season that already has a result
				// raises SeasonEnded as soon as it is assigned.
				OnResultChanged(_season.result);
			}
			else
			{
				if (SeasonCleared != null)
				{
					SeasonCleared();
				}
			}
		}

		void OnResultChanged(TournamentSeason_result result)
		{
			if (result != null)
			{
				if (SeasonEnded != null)
				{
					SeasonEnded();
				}
			}
		}

		/// <summary>
		/// Returns true while an end command is pending. The command is sent only when the state is
		/// InProgress (so _season is non-null), the season end time has passed, and no command is
		/// pending. The flag resets on completion or error, and cb runs at that point. Otherwise cb
		/// runs at once.
		/// </summary>
		public bool CheckTournamentEnd(Action cb)
		{
			if (State == TournamentState.InProgress && Logic.TimeProvider.GetTime() >= _season.endTime &&
			    !_endServiceSended)
			{
				var task = Logic.Commands.TickTournamentEnd();
				_endServiceSended = true;
				Action<IProcessingTask> onComplete = (_) =>
				{
					_endServiceSended = false;
					if (cb != null)
					{
						cb();
					}
				};

				task.Complete += onComplete;
				task.Error += onComplete;

			}
			else
			{
				if (cb != null)
				{
					cb();
				}
			}

			return _endServiceSended;
		}

		protected override void OnDispose()
		{

            if (Logic.Data != null)
                Logic.Data.self.tournamentChanged -= OnTournamentInited;
			if (_tournament != null)
			{
				_tournament.currentChanged -= OnTournamentSeasonChanged;
				_tournament.currentChanged -= InvokeTournamentStart;
				if (_season != null)
				{
					_season.resultChanged -= OnResultChanged;
				}
			}

			SeasonCleared = null;
			SeasonEnded = null;

			base.OnDispose();
		}

        /// <summary>
        /// Returns 0 when there is no season.
        /// </summary>
        public double GetSessionEndTime()
        {
            if (_season != null)
            {
                return this._season.endTime;
            }
            return 0;
        }
	}
}
