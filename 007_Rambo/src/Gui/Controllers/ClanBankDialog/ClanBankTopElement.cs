using Rambo.Clans.Data;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Gui;

namespace Rambo.Gui.Controllers.ClanBankDialog
{
    /// <summary>
    /// One row of the clan bank top, showing place, place change, name and the contributed value
    /// with its icon and tooltip.
    /// </summary>
    public class ClanBankTopElement : ClanTooltipElement, ICarouselItem<ClanBankTopMemberData>
    {
        /// <summary>
        /// The _back
        /// </summary>
        [SerializeField]
        Image _back;

        /// <summary>
        /// The _place text
        /// </summary>
        [SerializeField]
        Text _placeText;
        /// <summary>
        /// The _place image
        /// </summary>
        [SerializeField]
        Image _placeImage;
        /// <summary>
        /// The _place change
        /// </summary>
        [SerializeField]
        PlacementChangeItem _placeChange;

        /// <summary>
        /// The name text
        /// </summary>
        [SerializeField]
        Text _nameText;
        /// <summary>
        /// The donate text
        /// </summary>
        [SerializeField]
        Text _donateText;

        /// <summary>
        /// The value icon
        /// </summary>
        [SerializeField]
        Image _valueIcon;
        /// <summary>
        /// The value text
        /// </summary>
        [SerializeField]
        Text _valueText;
        /// <summary>
        /// The selected sprite
        /// </summary>
        [SerializeField]
        Sprite _selectedSprite;

        /// <summary>
        /// The _item button help tooltip
        /// </summary>
        [SerializeField]
        ButtonHelpTooltip _itemButtonHelpTooltip;

        /// <summary>
        /// The place icons
        /// </summary>
        [SerializeField]
        Sprite[] _placeIcons;

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public ClanBankTopMemberData Data { get; private set; }

        /// <summary>
        /// Gets the rect.
        /// </summary>
        /// <value>
        /// The rect.
        /// </value>
        public RectTransform Rect { get { return transform as RectTransform; } }

        /// <summary>
        /// Gets the name of the map.
        /// </summary>
        /// <returns></returns>
        public override string GetMapId()
        {
            return Data.MapId;
        }

        /// <summary>
        /// Gets the user.
        /// </summary>
        /// <returns></returns>
        public override string GetUserId()
        {
            return Data.UserId;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns></returns>
        public override string GetName()
        {
            return Data.Name;
        }

        /// <summary>
        /// inits the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void Init(ClanBankTopMemberData data)
        {
            // The color scheme is chosen from the incoming user id before Data is replaced.
            SetColorScheme(data.UserId);

            Data = data;
            // Place is zero-based, so it is shown plus one: place 0 displays "1".
            _placeText.text = (Data.Place+1).ToString();
            _placeChange.Init(Data.TopPlacementChange, isNew: Data.NewInTop);
            // Places past the last icon reuse the last one. With three icons, place 7 uses index
            // 2.
            _placeImage.sprite = _placeIcons[Mathf.Clamp(Data.Place, 0, _placeIcons.Length-1)];
            _placeImage.SetNativeSize();
            _nameText.text = Data.Name;

            string icon;
            LocalizedString key;

            // The data fills both texts and returns the icon name and the tooltip key for its kind
            // of value.
            data.SetValues(_donateText, _valueText, out icon, out key);
            _valueIcon.sprite = _spritesMap.GetSprite(icon);
            _valueIcon.SetNativeSize();
            
            _itemButtonHelpTooltip.SetText(key);

            CreateButtons();
        }

        /// <summary>
        /// Called when [destroy]
        /// cleans up the event handlers.
        /// </summary>
        public void Clear()
        {
        }
        

        void ICarouselItem<ClanBankTopMemberData>.Close()
        {
            // The carousel's Close is routed to the element's own Close.
            Close();
        }

    }
}
