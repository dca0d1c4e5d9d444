/*
 * Shows one clan as a carousel row. InitEnvironment stores the context shared by every row (the
 * clan id of the player's pending request, the player model, the defs and the click callback), and
 * Init reads it to fill the row from one clan's data. Clear drops the clan data, so clicks do
 * nothing until Init runs again.
 */
using System;
using Elravan.Locale;
using Rambo.Clans;
using Rambo.Models;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    /// <summary>
    /// One clan found by the search: logo, name, members, rating and what it asks of a new member,
    /// greyed when the player does not meet it, marked when the player's request is with it.
    /// InitEnvironment must run before Init.
    /// </summary>
    public class ClanElement : MonoBehaviour, ICarouselItem<ClanDataBase>
    {
        [SerializeField] private ClanLogoRenderer _logoRenderer;
        [SerializeField] private Text _nameText;
        [SerializeField] private Text _membersText;
        [SerializeField] private Text _ratingText;
        [SerializeField] private Text _requirementsText;
        [SerializeField] private GameObject _closedMark;
        [SerializeField] private GameObject _requestMark;
        [SerializeField] private CanvasGroup _group;

        private string _requestClanId;
        private PlayerModel _playerModel;
        private DefData _defs;
        private Action<ClanDataBase> _clickCallback;

        public ClanDataBase Data { get; private set; }

        public RectTransform Rect
        {
            // Null when the transform is not a RectTransform.
            get { return transform as RectTransform; }
        }

        public void InitEnvironment(string requestClanId, PlayerModel playerModel, DefData defs, Action<ClanDataBase> clickCallback)
        {
            _requestClanId = requestClanId;
            _playerModel = playerModel;
            _defs = defs;
            _clickCallback = clickCallback;
        }

        public void Init(ClanDataBase clan)
        {
            Data = clan;
            // Drawn as a small logo, from the clan defs given to InitEnvironment.
            _logoRenderer.Init((ClanLogo) clan.logo, _defs.clan, true);
            _nameText.text = clan.name;
            _membersText.text = clan.members.Count.ToString();
            _ratingText.text = Formatter.SplitNumber(clan.rating);
            // Levels are stored from 0 and shown from 1.
            _requirementsText.text = "clan_requirements".Localize(clan.minLevel + 1, clan.minRating);
            _closedMark.SetActive(!clan.open);
            _requestMark.SetActive(clan.id == _requestClanId);

            // Compares minLevel as stored, without the +1 of the text. A player at level 10 with
            // rating 900 against minLevel 10 and minRating 1000 fails on rating and gets alpha
            // 0.5.
            var meetsRequirements = _playerModel.Level >= clan.minLevel && _playerModel.BattleRating >= clan.minRating;
            _group.alpha = meetsRequirements ? 1f : 0.5f;
        }

        public void Clear()
        {
            Data = null;
        }

        public void Close()
        {
        }

        public void OnClicked()
        {
            // Only passes clicks on while a clan is set.
            if (_clickCallback != null && Data != null)
                _clickCallback(Data);
        }
    }
}
