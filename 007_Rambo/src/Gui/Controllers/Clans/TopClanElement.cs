/*
 * Renders one row of a clan leaderboard carousel from an entry and its place. InitEnvironment must
 * run before Init to supply the player's clan id, clan definitions, whether to show placement
 * changes, and a click callback. Init fills in the place, logo, name, member count and rating. It
 * tints the background differently for the player's own clan.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Utils;
using Rambo.Clans;
using Rambo.Models;
using lanvetor.rambo.defData;
using lanvetor.rambo.clanData;

namespace Rambo.Gui.Controllers.Clans
{
    /// <summary>
    /// Pairs a leaderboard entry with its place. Places 1 to 3 get dedicated sprites in
    /// TopClanElement.
    /// </summary>
    public class TopClanData
    {
        public TopClanData(ClanDataTopEntry data, int place)
        {
            ClanData = data;
            Place = place;
        }

        public ClanDataTopEntry ClanData { get; private set; }

        public int Place { get; private set; }

        public int TopPlacementChange { get; private set; }

        public bool NewInTop { get; private set; }
    }

    public class TopClanElement : MonoBehaviour, ICarouselItem<TopClanData>
    {
        [SerializeField]
        private Image _back;

        [SerializeField]
        private Text _placeText;

        [SerializeField]
        private Image _placeImage;

        [SerializeField]
        private PlacementChangeItem _placeChange;

        [SerializeField]
        private ClanLogoRenderer _logoRenderer;

        [SerializeField]
        private Text _nameText;

        [SerializeField]
        private Text _members;

        [SerializeField]
        private Text _ratingText;

        [SerializeField]
        private SpritesMap _spritesMap;

        [SerializeField]
        private ColorsMap _colorsMap;

        private string _clanId;

        private ClanDef _clanDef;

        private bool _showRatingChange;

        private Action<ClanDataTopEntry> _clickCallback;

        public TopClanData Data { get; private set; }

        public RectTransform Rect { get { return transform as RectTransform; } }

        public void InitEnvironment(string clanId, ClanDef clanDef, bool showRatingChange, Action<ClanDataTopEntry> clickCallback)
        {
            _clanId = clanId;
            _clanDef = clanDef;
            _showRatingChange = showRatingChange;
            _clickCallback = clickCallback;
        }

        public void Init(TopClanData data)
        {
            Data = data;

            _placeText.text = Data.Place.ToString();

            // Places above 3 use the generic place sprite, and the number's vertical offset is
            // reset to 0.
            if (Data.Place > 3)
            {
                _placeText.rectTransform.anchoredPosition = new Vector3(_placeText.rectTransform.anchoredPosition.x, 0);
            }

            if (_showRatingChange)
            {
                _placeChange.Init(Data.TopPlacementChange, false, Data.NewInTop);
            }
            else
            {
                _placeChange.Hide();
            }

            // Places below 4 use a sprite named with their number, so place 2 gives "place2". All
            // other places use "place".
            _placeImage.sprite = _spritesMap.GetSprite(Data.Place < 4 ? "place" + Data.Place : "place");
            _placeImage.SetNativeSize();

            _logoRenderer.Init((ClanLogo)Data.ClanData.logo, _clanDef, true);

            _nameText.text = Data.ClanData.name;
            _members.text = Data.ClanData.memberCount.ToString();
            _ratingText.text = Formatter.SplitNumber(Data.ClanData.rating);
            // Compares the entry id with the player's clan id from InitEnvironment to choose the
            // self or other background color.
            _back.color = _colorsMap.GetColor(Data.ClanData.id == _clanId ? "self_color" : "other_color");
        }

        public void Clear()
        {
        }

        public void Close()
        {
        }

        public void OnClicked()
        {
            // Without a callback a click does nothing. The callback receives the raw entry, not
            // the place wrapper.
            if (_clickCallback != null)
            {
                _clickCallback(Data.ClanData);
            }
        }
    }
}
