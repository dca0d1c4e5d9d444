/*
 * Base for premium market tiles that share an icon, a top text, a bottom text, an optional sale
 * text and a price element. Subclasses supply Init and OnClick. The protected text setters reapply
 * the configured sizes before every assignment, and OnIconLoaded fits a loaded sprite into the
 * icon image. Dispose is empty here so that subclasses can override it.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Gui.Data;
using Rambo.Utils;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{

    public abstract class PremiumElementBase : ContainerDependent
    {
        /// <summary>
        /// This callback is supplied by the owner and kept for subclasses to invoke.
        /// </summary>
        protected Action UpdateStatusIcon; 
        protected MarketElementData PremiumElementData;
        protected PremiumItemPriceElement _priceElement;

        protected readonly Image _itemIcon;
        protected readonly Text _bottomText;
        protected readonly Text _topText;
        protected readonly Text _saleText;
        /// <summary>
        /// This is the font size for the top text. It is private, so subclasses can set it only
        /// through the constructor.
        /// </summary>
        readonly int _fontSize;
        protected readonly Font _bottomFont;
        protected readonly int _bottomFontSize;

        public abstract void OnClick();
        public abstract void Init();

        protected PremiumElementBase(Image itemIcon, Text bottomText, Text topText, PremiumItemPriceElement priceElement, Action updateStatusIcon, int normalFontSize, Font bottomFont, int bottomFontSize, Text saleText = null)
        {
            _fontSize = normalFontSize;
            _itemIcon = itemIcon;
            _bottomText = bottomText;
            _topText = topText;
            _priceElement = priceElement;
            UpdateStatusIcon = updateStatusIcon;
            _saleText = saleText;
            _bottomFont = bottomFont;
            _bottomFontSize = bottomFontSize;
        }

        protected virtual void SetTopText(string text)
        {
            // resizeTextMaxSize gets the same value so that, when best fit is on, the text cannot
            // grow past the configured size.
            _topText.fontSize = _topText.resizeTextMaxSize = _fontSize;
            _topText.text = text;
        }

        protected virtual void SetBottomText(string text)
        {
            // Unlike the top text, the bottom text also has its font replaced, every time it is
            // set.
            _bottomText.fontSize = _bottomText.resizeTextMaxSize = _bottomFontSize;
            _bottomText.font = _bottomFont;
            _bottomText.text = text;
        }
        
        protected void OnIconLoaded(Sprite sprite)
        {
            // This guard covers tiles built without an icon image; in that case the loaded sprite
            // is dropped.
            if (_itemIcon == null) return;
            _itemIcon.sprite = sprite;
            // The image is enabled only once a sprite arrives. SetNativeSize then resizes the
            // image to the sprite's own pixel size.
            _itemIcon.enabled = true;
            _itemIcon.SetNativeSize();
        }


        public virtual void Dispose()
        {
            //Может использоваться в потомках.
        }
        
    }
}
