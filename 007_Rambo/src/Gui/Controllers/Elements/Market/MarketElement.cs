/*
 * Base class for market carousel entries. It holds the bound MarketElementData, mirrors its
 * highlight flag as a glow material and shows a "new" status icon. Init subscribes to
 * HighlightChanged and applies the current value. Clear unsubscribes, removes the glow and drops
 * the data, and Close and Dispose both lead to Clear. Subclasses supply the market type and name
 * for UpdateStatusIcon and must set _marketManager before it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Utils.GuiEffect;
using Rambo.Models;
using Rambo.Extension;
using Rambo.Gui.Data;

namespace Rambo.Gui.Controllers.Elements.Market
{
    abstract internal class MarketElement : MarketElementBase, ICarouselItem<MarketElementData>
    {
        #region Fields

        protected MarketManager _marketManager;

        [SerializeField] private Image _statusIcon;

        /// <summary>
        /// Tracks whether the glow is applied, so repeated calls with the same value do nothing.
        /// </summary>
        private bool _highlighted;

        #endregion

        #region Cons/Des

        protected MarketElement()
        {

        }

        #endregion

        #region ICarouselItem implementation

        public RectTransform Rect { get { return (RectTransform)transform; } }
        public MarketElementData Data { get; private set; }

        /// <summary>
        /// Only Clear unsubscribes, so Clear should run before this element is bound to another
        /// entry.
        /// </summary>
        public virtual void Init(MarketElementData entry)
        {
            Data = entry;
            Data.HighlightChanged += HighlightItem;
            HighlightItem(Data.Highlight);
        }

        private void HighlightItem(bool enable)
        {
            if (!_highlighted && enable)
            {
                _highlighted = true;
                // The glow material is loaded from Resources each time the highlight turns on.
                GuiEffect.SetCustomMaterial(Rect.gameObject, this, Resources.Load<Material>("Materials/TutorialButtonGlow"));
            }
            else
            {
                if (_highlighted && !enable)
                {
                    _highlighted = false;
                    GuiEffect.Reset(Rect.gameObject, this);
                }
            }
        }

        public virtual void Clear()
        {
            _statusIcon.enabled = false;
            if (Data != null)
            {
                Data.HighlightChanged -= HighlightItem;
            }

            HighlightItem(false);
            Data = null;
        }

        public void Close()
        {
            Dispose();
        }

        public virtual void Dispose()
        {
            Clear();
        }

        #endregion

        abstract protected string GetMarketManagerName();
        abstract protected MarketType GetMarketManagerType();

        protected virtual void UpdateStatusIcon()
        {
            MarketType marketManagerType = GetMarketManagerType();
            string marketManagerName = GetMarketManagerName();

            // Limited-time items are checked first and leave the status icon unchanged. New items
            // get "status_new", and all others hide the icon.
            if (_marketManager.IsItemLimitedTime(marketManagerType, marketManagerName))
            {
            }
            else if (_marketManager.IsItemNew(marketManagerType, marketManagerName))
            {
                SetStatusSprite("status_new");
            }
            else
            {
                SetStatusSprite(null);
            }
        }

        private void SetStatusSprite(string spriteKey)
        {
            if (spriteKey != null)
            {
                // The sprite is looked up in _icons by key, and a null key hides the icon instead.
                _statusIcon.sprite = _icons.GetSprite(spriteKey);
                _statusIcon.enabled = true;
            }
            else
            {
                _statusIcon.enabled = false;
            }
        }
    }
}
