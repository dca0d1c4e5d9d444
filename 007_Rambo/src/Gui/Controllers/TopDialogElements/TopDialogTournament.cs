/*
 * Shows the tournament part of the leaderboard in one of four modes, chosen by the tournament
 * state: locked below the minimum level, the league list before a season, the live rating, or the
 * finished-season result. Init must run first, since Show reads the data center stored there.
 * After drawing a mode, Show subscribes itself to the season event that ends that state, so the
 * panel redraws on the transition. Dispose removes all three subscriptions and disposes the rating
 * view.
 */
using Rambo.Gui;
using Rambo.Models;
using Rambo.Services;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using System;
using System.Xml.Serialization;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Social;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.TopDialogElements
{
    public class TopDialogTournament: MonoBehaviour, IDisposable
    {
        [SerializeField]
        Text                _minLevelText;
        [SerializeField]
        Text                _minLevelText2;
        [SerializeField]
        Text                _topHit;
        [SerializeField]
        Text                _bottomHit;
        [SerializeField]
        GameObject          _timer;
        [SerializeField]
        GameObject          _leaguesPrefab;
        [SerializeField]
        GameObject          _leaguesRoot;
        [SerializeField]
        RectTransform       _leaguesContainer;
        [SerializeField]
        TopDialogTournamentRating _rating;
        [SerializeField]
        TopDialogTournamentFinished _finished;
        [SerializeField]
        Sprite[]              _leagueIcons;
        IDataCenter         _dataCenter;
        /// <summary>
        /// Created from _leaguesPrefab on the first not-started or min-level view and reused after
        /// that.
        /// </summary>
        TopDialogTournamentLeagues _leagues;


        public void Init(IDataCenter dataCenter, ISharedLogic logic, IGuiManager guiManager, IPlayersTopService playersTopService)
        {
            _dataCenter = dataCenter;
            _rating.Init(dataCenter, logic, guiManager, playersTopService, _leagueIcons);
            _finished.Init(dataCenter, logic, _leagueIcons);
        }

        public void Show()
        {
            // Hidden on every call, and no mode below shows it again.
            _timer.SetActive(false);

            switch (_dataCenter.Tournament.State)
            {
                case TournamentModel.TournamentState.MinLevel:
                    ShowMinLevel();
                    break;

                case TournamentModel.TournamentState.NotStarted:
                    ShowNotStarted();
                    // Removing before adding keeps a single subscription when Show runs again,
                    // including when the event itself calls it. Subscriptions made in earlier
                    // states stay until Dispose.
                    _dataCenter.Tournament.SeasonStarted -= Show;
                    _dataCenter.Tournament.SeasonStarted += Show;
                    break;

                case TournamentModel.TournamentState.InProgress:
                    ShowRating();
                    _dataCenter.Tournament.SeasonEnded -= Show;
                    _dataCenter.Tournament.SeasonEnded += Show;
                    break;

                case TournamentModel.TournamentState.Ended:
                    ShowEnded();
                    _dataCenter.Tournament.SeasonCleared -= Show;
                    _dataCenter.Tournament.SeasonCleared += Show;
                    break;

                default:
                    // Any state other than the four handled above raises an exception.
                    throw new Exception("Invalid tournament state " + _dataCenter.Tournament.State);
            }
        }

        public void Dispose()
        {
            _dataCenter.Tournament.SeasonStarted -= Show;
            _dataCenter.Tournament.SeasonCleared -= Show;
            _dataCenter.Tournament.SeasonEnded -= Show;

            _rating.Dispose();
        }

        void ShowEnded()
        {
            _leaguesRoot.SetActive(false);
            _rating.gameObject.SetActive(false);
            _finished.gameObject.SetActive(true);
            _finished.Show();
        }

        void ShowRating()
        {
            _leaguesRoot.SetActive(false);
            _finished.gameObject.SetActive(false);
            _rating.gameObject.SetActive(true);
            _rating.ShowRating();
        }

        void ShowMinLevel()
        {
            // Reuses the not-started layout without marking the player's league, then swaps the
            // hit texts for the two minimum-level texts.
            ShowNotStarted(false);
            _topHit.gameObject.SetActive(false);
            _bottomHit.gameObject.SetActive(false);
            _minLevelText.gameObject.SetActive(true);
            _minLevelText2.gameObject.SetActive(true);
            // Displays minPlayerLevel + 1, so a def value of 9 shows level 10.
            _minLevelText.text = "tournament_min_level_text".Localize((_dataCenter.Defs.tournament.minPlayerLevel + 1).ToString());
            _minLevelText2.text = "tournament_min_level_title".Localize((_dataCenter.Defs.tournament.minPlayerLevel + 1).ToString());
        }

        void ShowNotStarted(bool currentLeague = true)
        {
            _topHit.gameObject.SetActive (true);
            _bottomHit.gameObject.SetActive (true);
            _minLevelText.gameObject.SetActive (false);
            _minLevelText2.gameObject.SetActive (false);
            _rating.gameObject.SetActive (false);
            _finished.gameObject.SetActive (false);
            _leaguesRoot.SetActive (true);

            if (_leagues == null) {
                _leagues = _leaguesPrefab.InstantiateInParent<TopDialogTournamentLeagues>(_leaguesContainer, false);
            }
      
            _leagues.gameObject.SetActive (true);
             
            // Only the not-started view marks the player's league, and the min-level view passes
            // -1 instead.
            if(currentLeague){
                _leagues.SetCurrentLeague (_dataCenter.Tournament.League);
            }else{
                _leagues.SetCurrentLeague (-1);
            }
        }
    }
}
