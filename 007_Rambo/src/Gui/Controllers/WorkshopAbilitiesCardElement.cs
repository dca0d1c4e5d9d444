/*
 * Shows one ability card in the workshop carousel, built on AbilitiesSlot. SetCommonEnvironment
 * stores the logic and hooks the tooltip, and must run before Init, which passes that logic to the
 * base slot. Init applies the card data: Roman level, quantity, a name for tutorials, desaturation
 * for maxed, short or filter-locked cards, and highlight. Clicks on the card or on the tooltip's
 * action both go through OnClick and raise ActionClicked. Dispose drops the subscribers and resets
 * the visual effects.
 */
using System;
using Rambo.Data;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes.Info;
using Rambo.Locales;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class WorkshopAbilitiesCardElement : AbilitiesSlot, ICarouselItem<WorkshopAbilitiesCardData>
    {
        [SerializeField] Image _quantityBack;
        [SerializeField] Text _quantityValue;
        
        private ISharedLogic _logic;
        
        private ButtonHelpTooltip _tooltip;

        public event Action<WorkshopAbilitiesCardElement> ActionClicked;

        /// <summary>
        /// Null when the transform is not a RectTransform.
        /// </summary>
        public RectTransform Rect => transform as RectTransform;

        public WorkshopAbilitiesCardData Data { get; private set; }

        public void SetCommonEnvironment(ISharedLogic logic)
        {
            _logic = logic;

            _tooltip = GetComponent<ButtonHelpTooltip>();

            if (_tooltip != null) 
                SetUpTooltip(_tooltip);
        }

        public void Init(WorkshopAbilitiesCardData data)
        {
            Data = data;

            // Levels are zero-based: level 0 shows I.
            _levelValue.text = Formatter.ToRoman(Data.Level + 1);
            SetQuantity(Data.Quantity);

            Init(_logic, data.DefId, data.Level);

            // The tutorial name matches the object name, for example id "x" at level 2 gives
            // "x-2".
            gameObject.name = GetGameObjectName(data.DefId, data.Level);
            GetComponent<SpecialButton>().TutorialName = GetGameObjectName(data.DefId, data.Level);

            // Desaturation is only switched on here; Clear removes it through GuiEffect.Reset.
            if (data.MaxLevelReached || data.MarkedAsNotEnough || data.LockedByFilterReasonKey != null)
                GuiEffect.DesaturateEnable(true, gameObject, this);

            if (data.Highlighted)
                Highlight(true);

            if (_tooltip != null)
                _tooltip.enabled = Data.LockedByFilterReasonKey == null;
        }

        public static string GetGameObjectName(string defId, int level)
        {
            return defId + "-" + level;
        }

        private void SetUpTooltip(ButtonHelpTooltip tooltip)
        {
            tooltip.Unsubscribe();

            tooltip.OnTooltipCreated += helpTooltip =>
            {
                // Data is read when the tooltip is created, so the tooltip reflects the latest
                // Init.
                var toolTip = helpTooltip as WorkshopAbilityTooltip;

                if (toolTip != null)
                {
                    toolTip.Init(_logic, Data.Level, Data.DefId, LocaleDictionary.WorkshopLocale.WorkshopAbilitiesInsert.Key, Data.ActionDisabled);
                    // The tooltip's action goes through the same path as a card click.
                    toolTip.ActionClicked += OnClick;
                }
            };
        }

        public void SetQuantity(int quantity)
        {
            // Without the value text nothing is updated, the background included.
            if (_quantityValue == null)
                return;

            if (_quantityBack!=null)
                _quantityBack.gameObject.SetActive(quantity > 1);

            _quantityValue.text = quantity.ToString();
        }

        public override void OnClick()
        {
            if (ActionClicked != null) 
                ActionClicked(this);
        }

        public void Clear()
        {
            // Unity's overloaded null check lets Clear run safely on a destroyed card.
            if (this == null)
                return;

            GuiEffect.Reset(gameObject, this);
            GuiEffect.Reset(_icon.gameObject, _highlightToken);
            GuiEffect.Reset(_setIcon.gameObject, _highlightToken);
            Highlight(false);
        }

        public void Close()
        {
            Dispose();
        }

        public override void Dispose()
        {
            // Subscribers are dropped first, so no click reaches them during teardown.
            ActionClicked = null;
            
            Clear();
            base.Dispose();
        }
    }
}
