/*
 * A reusable leaderboard row that shows one ranked player's name, level, score, place, clan and
 * placement change, and lets the user visit that player's map. Init validates its inputs and fills
 * every widget from a TopPlayerGameData, which it keeps in Data so the visit action can read it
 * later. Clear and OnDispose stop any pending avatar download and release the clan logo. Clear
 * resets the row so it can be reused, while OnDispose also releases the score icon. The frame
 * needs the controller's shared logic and GUI manager to be set before Init is called.
 */
using Assets.Scripts.Rambo.Social;
using Elravan.Locale;
using Rambo;
using Rambo.Clans;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Data;
using Rambo.Social;
using lanvetor.rambo.defData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Rambo.Gui.Controllers
{
	[Resource("Gui/Tops/TopPlayerFrame")]
	public class TopPlayerFrame : GuiController, ICarouselItem<TopPlayerGameData>
	{
		[SerializeField]
		private Text _nameText;

		[SerializeField]
		private Text _levelText;
		
		[SerializeField]
		private Text _placeText;
		
		[SerializeField]
		private Text _scoreText;

		[SerializeField]
		private Icon _scoreIcon;

		[SerializeField]
		private Image _iconImage;

		[SerializeField]
		private Image _placeImage;

		[SerializeField]
		private PlacementChangeItem _placeChange;

		[SerializeField]
		private Image _background;

		[SerializeField]
		private ButtonHelpTooltip _buttonHelpTooltip;

		[SerializeField]
		private GameObject _clan;

		[SerializeField]
		private ClanLogoRenderer _clanIcon;

		[SerializeField]
		private Text _clanName;

		[SerializeField]
		private SpritesMap _spritesMap;

		[SerializeField]
		private ColorsMap _colorsMap;

		[SerializeField]
		private Sprite[] _placeIcons;

		private ClansTopRequest _clansTopRequest;

		/// <summary>
		/// When true, Init shows the player's placement change in the top; when false, it hides the
		/// change widget.
		/// </summary>
		public bool ShowRatingChange { get; set; }

		public TopPlayerGameData Data { get; private set; }

		public RectTransform Rect
		{
			get { return this.transform as RectTransform; }
		}

		/// <summary>
		/// Resets the row for reuse: it cancels any avatar download and puts back the default
		/// avatar, so a stale picture from the previous player never appears.
		/// </summary>
		public void Clear()
		{
			_iconImage.StopIconLoading();
			_iconImage.sprite = _spritesMap["default_player"];
			_clanIcon.Dispose();
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			_iconImage.StopIconLoading();
			_clanIcon.Dispose();
			_scoreIcon.Dispose();
		}

		public void Init(TopPlayerGameData data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			// The base controller's logic and GUI manager are needed below for defs, the local
			// player's id and map ids, so Init fails fast if they are missing.
			if (_logic == null)
			{
				throw new Exception("SharedLogic should be initialized before init");
			}

			if (_guiManager == null)
			{
				throw new Exception("IGuiManager should be initialized before init");
			}

			Data = data;

			_nameText.text = Data.PlayerData.Name;
			// The displayed level is Level + 1, so a stored level of 0 is shown as 1.
			_levelText.text = "lvl_formatted".Localize(Data.PlayerData.Level + 1);
			_scoreText.text = Data.ScoreText;
			_scoreIcon.Load(data.ScoreIcon);

			// With no picture URL, the avatar keeps its current sprite, which is the default one
			// after Clear.
			if (Data.PlayerData.PictureUrl != null)
			{
				_iconImage.LoadIcon(Data.PlayerData.PictureUrl);
			}

			var clanName = Data.PlayerData.PlayerClanName;
			if (!string.IsNullOrEmpty(clanName))
			{
				_clan.SetActive(true);
				_clanName.text = clanName;
				_clanIcon.Init(Data.PlayerData.PlayerClanLogo, _logic.Defs.clan);
			}
			else
			{
				_clan.SetActive(false);
			}

			if (ShowRatingChange)
			{
				_placeChange.Init(Data.PlayerData.TopPlacementChange, false, Data.PlayerData.NewInTop);
			}
			else
			{
				_placeChange.Hide();
			}
			// Place is 1-based and icons are 0-based, and the index is clamped to the array. With
			// three icons, place 1 uses icon 0 and place 10 uses icon 2.
			_placeImage.sprite = _placeIcons[Mathf.Clamp(Data.Place - 1, 0, _placeIcons.Length - 1)];
			_placeImage.SetNativeSize();
			_placeText.text = Data.Place.ToString();
			// Places above 3 move the number to y = -1, presumably to fit the generic place icon.
			if (Data.Place > 3)
			{
				_placeText.rectTransform.anchoredPosition = new Vector3(_placeText.rectTransform.anchoredPosition.x, -1);
			}

			_background.color = (Data.PlayerData.UserId == _logic.Data.self.userId) ? _colorsMap["self_color"] : _colorsMap["other_color"];

			// The visit tooltip is enabled only if the player has a map and it is neither the
			// local player's primary map nor the map currently loaded.
			if (string.IsNullOrEmpty(Data.PlayerData.MapId) ||
				Data.PlayerData.MapId == _logic.Data.self.primaryMap ||
				Data.PlayerData.MapId == _logic.Data.map.id)
			{
				_buttonHelpTooltip.enabled = false;
			}
			else
			{
				_buttonHelpTooltip.enabled = true;
				_buttonHelpTooltip.OnTooltipCreated += (tooltip) => (tooltip as HelpTooltipButton).Init(data.PlayerData.Name, new List<ButtonCallbackEntry>(){
				new ButtonCallbackEntry("visit_player_button_text".Localize(), VisitPlayer)
			}, true);
			}
		}

		private void VisitPlayer()
		{
			// Guards against a missing map id, because this callback runs from the tooltip button
			// later and not during Init.
			if (string.IsNullOrEmpty(Data.PlayerData.MapId))
			{
				return;
			}

			_buttonHelpTooltip.Close();
			GameStateManager.MapVisitPreview(Data.PlayerData.MapId, Data.PlayerData.UserId);
		}

		/// <summary>
		/// Carousel removal goes through the normal controller Close.
		/// </summary>
		void ICarouselItem<TopPlayerGameData>.Close()
		{
			Close();
		}
	}
}
