using System;
using Elravan.Locale;
using lanvetor.rambo.defData;
using Rambo.Gui.Controllers.ChestInfo;
using Rambo.Gui.Data.Heroes;
using Rambo.Locales;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// The card of a hero boost consumable, an ability card or a resource: in the hero select
    /// carousel, where a tap picks it, in a chest's contents, where it can be locked, and in a
    /// chest opening, where it is only shown.
    /// </summary>
    public class HeroBoostConsumableElement : MarketElementBase, ICarouselItem<HeroBoostConsumableData>, IChestInfoItem
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _name;
        [SerializeField] private Text _count;
        [SerializeField] private GameObject _level;
        [SerializeField] private Text _levelText;
        [SerializeField] private Button _button;
        [SerializeField] private Image _blackout;
        [SerializeField] private GameObject _locked;
        [SerializeField] private Text _lockedText;

        private ISharedLogic _logic;

        public event Action<HeroBoostConsumableData> Clicked;

        public HeroBoostConsumableData Data { get; private set; }

        public RectTransform Rect
        {
            get { return (RectTransform)transform; }
        }

        public LayoutElement LayoutElement
        {
            get { return GetComponent<LayoutElement>(); }
        }

        /// <summary>
        /// Must come before the Init that takes carousel data, which reads the defs from it.
        /// </summary>
        public void SetEnvironment(ISharedLogic logic)
        {
            _logic = logic;
        }

        public void Init(HeroBoostConsumableData data)
        {
            Data = data;

            var card = data as HeroAbilityCardData;
            if (card != null)
            {
                Init(_logic.Defs.heroAbilityCards[card.DefId], card.DefId, card.Level);
            }
            else
            {
                Init(_logic.Defs.heroBoostConsumables[data.DefId]);
            }

            SetCount(data.Count);
        }

        public void Init(ISharedLogic sharedLogic, IGuiManager guiManager, ChestItemData item)
        {
            _logic = sharedLogic;
            if (_logic.Defs.heroAbilityCards.ContainsKey(item.DefId))
            {
                Init(_logic.Defs.heroAbilityCards[item.DefId], item.DefId, item.HeroLevel, true);
            }
            else if (_logic.Defs.heroes.ContainsKey(item.DefId))
            {
                // A hero or its parts, among a chest's other rewards: the hero's card.
                SetCard(_logic.Defs.heroes[item.DefId].icon, _logic.Defs.heroes[item.DefId].name.Localize(), null, true);
                SetCount(null);
            }
            else
            {
                Init(_logic.Defs.heroBoostConsumables[item.DefId], true);
            }
        }

        /// <summary>
        /// A card in show mode takes no taps; a null count shows no number.
        /// </summary>
        public void Init(HeroBoostConsumableDef def, bool isShowMode = false, int? count = null)
        {
            SetCard(def.icon, def.name.Localize(), null, isShowMode);
            SetCount(count);
        }

        public void Init(HeroAbilityCardDef def, string defId, int level, bool isShowMode = false)
        {
            SetCard(def.icon, def.name.Localize(), level + 1, isShowMode);
            SetCount(null);
        }

        public void Init(string resourceType, int amount)
        {
            _icon.sprite = _icons.GetSprite(resourceType);
            _name.text = new LocaleString(resourceType).Value;
            _level.SetActive(false);
            EnableButton(false);
            SetCount(amount);
        }

        /// <summary>
        /// A message marks the card as locked and tells why; null unlocks it.
        /// </summary>
        public void SetLockedState(string message)
        {
            _locked.SetActive(message != null);
            _lockedText.text = message;
        }

        public void Blackout(float blackout)
        {
            _blackout.gameObject.SetActive(blackout > 0);
            _blackout.color = new Color(1, 1, 1, blackout);
        }

        public void EnableButton(bool enable)
        {
            _button.enabled = enable;
        }

        public void Clear()
        {
            Data = null;
            SetLockedState(null);
            Blackout(0);
        }

        public void Close()
        {
            Clear();
            Clicked = null;
            _button.onClick.RemoveListener(OnClick);
        }

        private void SetCard(string icon, string cardName, int? level, bool isShowMode)
        {
            _icon.SetLoadableSprite(icon);
            _name.text = cardName;
            _level.SetActive(level.HasValue);
            _levelText.text = level.HasValue ? level.Value.ToString() : null;

            _button.onClick.RemoveListener(OnClick);
            _button.onClick.AddListener(OnClick);
            EnableButton(!isShowMode);
        }

        private void SetCount(int? count)
        {
            _count.gameObject.SetActive(count.HasValue);
            _count.text = count.HasValue ? Formatter.SplitNumber(count.Value) : null;
        }

        private void OnClick()
        {
            if (Clicked != null && Data != null)
            {
                Clicked(Data);
            }
        }
    }
}
