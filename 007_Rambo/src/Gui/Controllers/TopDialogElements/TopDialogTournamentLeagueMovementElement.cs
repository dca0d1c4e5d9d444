/*
 * A single league row in the tournament dialog, showing a league badge, a movement arrow relative
 * to the user's league, the gold and chest rewards for that move, and a placement-range title.
 * Init puts the row into its neutral look with its button disabled. A later SetAsCurrent call
 * switches it to the highlighted "you are here" look, enables the button and stores the callback
 * that OnClicked invokes.
 */
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using lanvetor.rambo.defData;
using System;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Utils;

namespace Rambo.Gui.Controllers.TopDialogElements
{
	public class TopDialogTournamentLeagueMovementElement : MonoBehaviour
	{
		[SerializeField]
		private Image _titleBack;

		[SerializeField]
		private Text _titleText;

		[SerializeField]
		private TournamentLeagueElement _league;

		[SerializeField]
		private Image _arrowImage;

		[SerializeField]
		private GameObject _chestRewardObject;

		[SerializeField]
		private Image _chestRewardImage;

		[SerializeField]
		private GameObject _goldRewardObject;

		[SerializeField]
		private Text _goldRewardText;

		[SerializeField]
		private GameObject _youAreHereItem;

		[SerializeField]
        private SpritesMap _sprites;

		private Action _findMeCallback;

		/// <summary>
		/// Resets the row to its non-current state. Call this before SetAsCurrent, because it
		/// reassigns the background and disables the button.
		/// </summary>
		public void Init(ISharedLogic logic, int league, int userLeague)
		{
			gameObject.SetActive(true);
			_league.Init(league);
			SetArrow(league, userLeague);
			_titleBack.sprite = _sprites.GetSprite("other");
			GetComponent<SpecialButton>().enabled = false;
			_youAreHereItem.SetActive(false);
		}

		public void SetTitleText(string text)
		{
			_titleText.text = text;
		}

		public void SetAsCurrent(Action cb)
		{
			// OnClicked only forwards to this callback, and it stays null until this method runs.
			_findMeCallback = cb;
			_titleBack.sprite = _sprites.GetSprite("current");
			_youAreHereItem.SetActive(true);
			GetComponent<SpecialButton>().enabled = true;
		}

		public void OnClicked()
		{
			if (_findMeCallback != null)
			{
				_findMeCallback();
			}
		}

		/// <summary>
		/// Shows the arrow only when the leagues differ: up when the shown league is above the
		/// user's league, down when it is below. With equal leagues the arrow is hidden and keeps
		/// its old sprite.
		/// </summary>
		private void SetArrow(int league, int currentLeague)
		{
			if (_arrowImage == null)
			{
				return;
			}

			_arrowImage.gameObject.SetActive(league != currentLeague);
			if (league > currentLeague)
			{
				_arrowImage.sprite = _sprites.GetSprite("up_arrow");
			} 
			else if(league < currentLeague)
			{
				_arrowImage.sprite = _sprites.GetSprite("down_arrow");
			}
		}

		/// <summary>
		/// A null reward hides both the gold and the chest. Each part is shown on its own, gold
		/// when real has a value and the chest when chestId is set.
		/// </summary>
		public void SetReward(DefData defs, TournamentPromoteReward leagueReward)
		{
			bool hasGoldReward = leagueReward != null && leagueReward.real.HasValue;
			_goldRewardObject.SetActive(hasGoldReward);
			if (hasGoldReward)
			{
				_goldRewardText.text = leagueReward.real.ToString();
			}
			
			bool hasChestReward = leagueReward != null && leagueReward.chestId != null;
			_chestRewardObject.SetActive(hasChestReward);
			if (hasChestReward)
			{
				// The chest id must exist in defs.chests, otherwise the lookup fails.
				var chestDef = defs.chests[leagueReward.chestId];
				_chestRewardImage.SetLoadableSprite(chestDef.icon);
			}
		}
	}
}
