/*
 * Renders one ranking row of the clan top carousel from a ClanTopMemberData and supplies its map
 * id, user id and name to the inherited tooltip element. The carousel calls Init(data), which
 * fills the texts, picks the place icon, calls the inherited CreateButtons and highlights the row
 * of the current user.
 */
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{

    public class ClanTopMemberElement : ClanTooltipElement, Rambo.Gui.ICarouselItem<ClanTopMemberData>
    {

        [SerializeField]
        private Text _place;
        [SerializeField]
        private Image _placeImage;
        [SerializeField]
        private Text _name;
        [SerializeField]
        private Text _level;
        [SerializeField]
        private Text _donateExp;
        [SerializeField]
        private Text _speedUpValue;
        [SerializeField]
        private Text _clanWarDamage;
        [SerializeField]
        private Image _back;
        [SerializeField] 
        private Sprite _backNormal;
        [SerializeField]
        private Sprite _backSelected;
        [SerializeField]
        private Sprite[] _placeIcons;
    

        /// <summary>
        /// These overrides read Data, so they only work after Init has stored it.
        /// </summary>
        public override string GetMapId()
        {
            return Data.PlayerData.MapId;
        }

        public override string GetUserId()
        {
            return Data.PlayerData.UserId;
        }

        public override string GetName()
        {
            return Data.PlayerData.Name;
        }

        public RectTransform Rect
        {
            get { return transform as RectTransform; }
        }

        public ClanTopMemberData Data { get; private set; }

        public void Init(ClanTopMemberData data, bool invertDropdown)
        {
            Data = data;
            
            _name.text = data.PlayerData.Name;
            // Level is displayed one higher than stored, so level 0 reads 1.
            _level.text = (data.PlayerData.Level + 1).ToString();
            _donateExp.text = data.DonateExp.SplitNumber();
            _speedUpValue.text = data.SpeedUpValue.MsToFormatedString();
            _clanWarDamage.text = data.ClanWarDamage.SplitNumber();

            // Places past the last icon share it: with three icons, place 5 uses index 2 while the
            // text reads 6.
            _placeImage.sprite = _placeIcons[Mathf.Clamp(data.Place, 0, _placeIcons.Length - 1)];
            _placeImage.SetNativeSize();
            _place.text = (data.Place + 1).ToString();

            CreateButtons();
            // The row whose user id matches OwnUserId gets the selected background.
            SetSelected(Data.PlayerData.UserId == OwnUserId);
        }

        public void Init(ClanTopMemberData data)
        {
            Init(data, false);
        }

        public void SetSelected(bool selected)
        {
            _back.sprite = selected ? _backSelected : _backNormal;
        }

        public void Clear()
        {
        }

        /// <summary>
        /// The explicit implementation forwards the carousel's close to the inherited Close.
        /// </summary>
        void ICarouselItem<ClanTopMemberData>.Close()
        {
            Close();
        }
    }

}
