/*
 * A modal dialog that asks the player to choose between two conflicting progress records. Init
 * decides which record is recommended and shows that one first. Switch flips the view between the
 * two records. Select raises Selected with the shown record's user id. Awake hides the navigation
 * arrows and OnDispose shows them again.
 */
using System;
using System.Linq;
using Elravan.Rambo.Resources;
using Elravan.Locale;
using Rambo.Auth;
using Rambo.Gui.Data;
using Rambo.Tutorial;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/ChooseProgressDialog")]
    public class ChooseProgressDialog : GuiController
    {
        [SerializeField] private Text _levelValueText;
        [SerializeField] private Text _ratingText;
        [SerializeField] private Text _realText;
        [SerializeField] private Text _notRecommendedText;
        [SerializeField] private Image _selectButtonImage;
        [SerializeField] private Text _selectButtonText;
        [SerializeField] private Image _socialIcon;
        [SerializeField] private Text _socialText;
        [SerializeField] private GameObject _ratingObject;
        [SerializeField] private GameObject _realObject;
        [SerializeField] private Text _newProgressText;
        [SerializeField] private SocialPlatformLabelData[] _platformData;

        private ConflictResolverPlayerData _current;
        private ConflictResolverPlayerData _recommended;
        private ConflictResolverPlayerData _other;

        public event Action<string> Selected;
        
        private void Awake()
        {
            // The arrows stay hidden for the dialog's lifetime and come back in OnDispose.
            ButtonsController.Instance.SetArrowsVisibility(false);
            IsModal = true;
        }
        public void Init(ConflictResolverPlayerData first, ConflictResolverPlayerData second)
        {
            // If either record has no auth data, the one with auth data is recommended. When both
            // lack it, second is recommended and first becomes the other.
            if (first.AuthData == null || second.AuthData == null)
            {
                _recommended = first.AuthData == null ? second : first;
                _other = first.AuthData == null ? first : second;
            }
            else
            {
               ChooseRecommended(first, second, out _recommended, out _other);
            }

            InitCommon();
            InitWithPlayerInfo(_recommended);
        }

        private void ChooseRecommended(ConflictResolverPlayerData first, ConflictResolverPlayerData second, out ConflictResolverPlayerData recommended, out ConflictResolverPlayerData another)
        {
            
            // A record with InfoData beats one without it. Between two records with InfoData, the
            // higher Experience wins, and ties go to second. For example, 500 against 500
            // recommends second.
            if (first.InfoData != null && (second.InfoData == null || first.InfoData.Experience > second.InfoData.Experience))
            {
                recommended = first;
                another = second;
            }
            else 
            {
                recommended = second;
                another = first;
            }
        }

        private void InitCommon()
        {
            var list = new System.Collections.Generic.List<int>() { 0 };
            foreach (PlayerLevelDef playerLevel in _logic.Defs.playerLevelsTable)
            {
                list.Add(playerLevel.exp);
            }
        }

        private void InitWithPlayerInfo(ConflictResolverPlayerData data)
        {
            _current = data;
            
            // A record without InfoData is shown as fresh progress: the rating and real rows are
            // hidden and the level reads 1.
            if (_current.InfoData == null)
            {
                _ratingObject.SetActive(false);
                _realObject.SetActive(false);
                _newProgressText.gameObject.SetActive(true);
                _levelValueText.text = "1";
            }
            else
            {
                _ratingObject.SetActive(true);
                _realObject.SetActive(true);
                _newProgressText.gameObject.SetActive(false);
                // The displayed level is GetLevel plus one, so a GetLevel result of 0 shows as
                // "1", the same as fresh progress.
                _levelValueText.text = (_logic.Queries.GetLevel(_current.InfoData.Experience ) + 1).ToString();
                _ratingText.text = data.InfoData.Rating.ToString();
                _realText.text = data.InfoData.Real.ToString();
            }
            
            // First throws if _platformData has no entry for this platform, so each platform a
            // record can carry needs an entry there.
            var platformData = _platformData.First(p => p.Platform == data.Platform);
            var platformLabel = SocialPlatformDataProvider.GetSocialPlatformLabel(data.Platform);
            // The green select button and the hidden not-recommended note show that the displayed
            // record is the recommended one.
            var currentIsRecommended = _current.Equals(_recommended);
            
            _notRecommendedText.gameObject.SetActive(!currentIsRecommended);
            _selectButtonImage.color = currentIsRecommended ? new Color(0.843f, 1f,0f) : Color.white;
            _selectButtonText.text = SocialPlatformDataProvider.GetSocialPlatformButtonLabel(data.Platform);
            _socialText.text = platformLabel;
            _socialText.color = platformData.Color;
            _socialIcon.sprite = platformData.Icon;
            _socialIcon.SetNativeSize();
        }

        public void Select()
        {
            // With no subscriber, selecting does nothing.
            if (Selected == null)
            {
                return;
            }
            // A displayed record without auth data is reported as a null user id.
            string userId = null;
            if (_current.AuthData != null)
            {
                userId = _current.AuthData.UserId;
            }
            Selected.Invoke(userId);
        }

        public void Switch()
        {
            // _current is always either _recommended or _other, so each call shows the record that
            // is not on screen.
            InitWithPlayerInfo(_current.Equals(_recommended) ? _other : _recommended);
        }

        protected override void OnDispose()
        {
            ButtonsController.Instance.SetArrowsVisibility(true);
            base.OnDispose();
        }

        public override bool OnAndroidBackButton()
        {
            return true;
        }
    }
}
