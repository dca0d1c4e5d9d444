/*
 * Builds and places the screen-space GUI for one location item. On first use EnsureContainers
 * makes two containers, under the dynamic canvas's persistent and temporary containers when there
 * is one, or else under this object. The menu container holds the labels and buttons and is active
 * only while the menu is shown and not hidden. The persistent container holds the tooltip, time
 * and health bars, info bubble and user name, and is active whenever the item is not hidden. Each
 * part is instantiated from its resource prefab into its container when first asked for and
 * destroyed when removed. UpdateView refreshes the health bar and moves both containers to the
 * item's screen anchors at the UI scale.
 */
using System.Collections.Generic;
using Elravan.Resources;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// The GUI of an item of a location (the base, a mine, a carrier). Under the item, while it is
    /// selected: its labels and its menu of buttons. Over it, always: its tooltip, its time and
    /// health bars, its info bubble and its owner's name. Each part is made from its prefab when
    /// first needed and goes when it is removed.
    /// </summary>
    public class LocationMapItemMenuManager : MapItemMenuManager
    {
        private const string MenuLabelsPrefab = "Gui/MapItemMenu/MapItemMenuLabels";
        private const string MenuButtonPrefab = "Gui/MapItemMenu/MapItemMenuButton";
        private const string TooltipPrefab = "Gui/MapItemMenu/MapItemTooltip";
        private const string TimeProgressBarPrefab = "Gui/MapItemMenu/TimeProgressBar";
        private const string LifetimeProgressBarPrefab = "Gui/MapItemMenu/LifetimeProgressBar";
        private const string HealthProgressBarPrefab = "Gui/MapItemMenu/HealthProgressBar";
        private const string InfoBubblePrefab = "Gui/MapItemMenu/InfoBubble";
        private const string UserNamePrefab = "Gui/MapItemMenu/UserName";

        /// <summary>
        /// The health bar works in whole percent: HealthPercent times this value.
        /// </summary>
        private const int HealthCapacity = 100;

        /// <summary>
        /// Keyed by button type, so the setters below find a button by its type and silently skip
        /// any type the current menu lacks.
        /// </summary>
        private readonly Dictionary<CanvasButtonType, MapItemMenuButton> _buttons =
            new Dictionary<CanvasButtonType, MapItemMenuButton>();

        private RectTransform _menuContainer;
        private RectTransform _persistentContainer;
        private MapItemMenuLabels _labels;

        private MapItemTooltip _tooltip;
        private TimeProgressBar _timeProgressBar;
        private bool _isLifetimeProgressBar;
        private ResourceProgresBar _healthProgressBar;
        private IDamageStateProxy _damageState;
        private GameObject _infoBubble;
        private Text _userName;
        private string _caption;

        public override void InitButtons(Dictionary<CanvasButtonType, UnityAction> entries)
        {
            EnsureContainers();
            // Each call rebuilds the menu from scratch: old buttons are destroyed before the new
            // ones are made.
            ClearButtons();

            foreach (var entry in entries)
            {
                var button = Create<MapItemMenuButton>(MenuButtonPrefab, _menuContainer);
                button.Init(entry.Key, entry.Value);
                _buttons[entry.Key] = button;
            }

            // Applies the shown state again, so a menu rebuilt while hidden stays inactive.
            UpdateShowMenu();
        }

        public override int ButtonsCount()
        {
            return _buttons.Count;
        }

        public bool HasButton(CanvasButtonType type)
        {
            return _buttons.ContainsKey(type);
        }

        /// <summary>
        /// A price (the default) shows with the currency icon; a text shows without it.
        /// </summary>
        public void SetExtraButtonInfo(CanvasButtonType type, string info, bool isText = false)
        {
            MapItemMenuButton button;
            if (_buttons.TryGetValue(type, out button))
            {
                button.SetExtraInfo(info, isText);
            }
        }

        public void SetButtonValue(CanvasButtonType type, string value)
        {
            MapItemMenuButton button;
            if (_buttons.TryGetValue(type, out button))
            {
                button.SetValue(value);
            }
        }

        public void EnableButton(CanvasButtonType type, bool enable)
        {
            MapItemMenuButton button;
            if (_buttons.TryGetValue(type, out button))
            {
                button.SetEnabled(enable);
            }
        }

        public void GrayOutButton(CanvasButtonType type, bool grayOut)
        {
            MapItemMenuButton button;
            if (_buttons.TryGetValue(type, out button))
            {
                button.SetGrayedOut(grayOut);
            }
        }

        /// <summary>
        /// The caption is the line under the name; on a carrier it is the hero owner's name, which
        /// AddUserName shows over the item.
        /// </summary>
        public void SetupLabels(string itemName, string level, int? fusionCount, List<string> bonusTexts, string caption,
            Dictionary<MapItemMenuLabels.StatKey, float> stats, List<MapItemMenuLabels.EffectData> effects)
        {
            EnsureContainers();
            // Kept so that AddUserName, which may come later, shows the same text.
            _caption = caption;
            _labels.Setup(itemName, level, fusionCount, bonusTexts, caption, stats, effects);
            // A user name label that already exists takes the new caption; whether it is shown is
            // left as AddUserName set it.
            if (_userName != null)
            {
                _userName.text = caption;
            }
        }

        public void SetStats(Dictionary<MapItemMenuLabels.StatKey, float> stats, List<MapItemMenuLabels.EffectData> effects)
        {
            EnsureContainers();
            _labels.SetStats(stats, effects);
        }

        public void SetEffectData(List<MapItemMenuLabels.EffectData> effects)
        {
            EnsureContainers();
            _labels.SetEffects(effects);
        }

        public void ShowTooltip(string text)
        {
            EnsureContainers();
            // A single tooltip is reused; later calls only change its text.
            if (_tooltip == null)
            {
                _tooltip = Create<MapItemTooltip>(TooltipPrefab, _persistentContainer);
            }

            _tooltip.SetText(text);
        }

        public void HideTooltip()
        {
            DestroyPart(ref _tooltip);
        }

        /// <summary>
        /// Times in milliseconds. A lifetime bar counts down the life of a temporary item and has
        /// no icon.
        /// </summary>
        public void AddTimeProgressBar(long duration, long elapsed, string icon, bool showIconBackground, bool isLifetime = false)
        {
            EnsureContainers();
            // The two kinds use different prefabs, so a change of kind rebuilds the bar, while a
            // call of the same kind reuses it and only restarts the tick.
            if (_timeProgressBar != null && _isLifetimeProgressBar != isLifetime)
            {
                RemoveTimeProgressBar();
            }

            if (_timeProgressBar == null)
            {
                _isLifetimeProgressBar = isLifetime;
                _timeProgressBar = Create<TimeProgressBar>(isLifetime ? LifetimeProgressBarPrefab : TimeProgressBarPrefab,
                    _persistentContainer);
                // Whether the icon slot shows is decided only when the bar is made.
                _timeProgressBar.ShowBackgroundSlot(showIconBackground && icon != null);
            }

            // A null icon keeps whatever icon the bar already had.
            if (icon != null)
            {
                _timeProgressBar.SetIcon(icon);
            }

            _timeProgressBar.StartTick(duration, elapsed);
        }

        public void RemoveTimeProgressBar()
        {
            DestroyPart(ref _timeProgressBar);
        }

        /// <summary>
        /// The bar follows the item's health, also while it is repaired.
        /// </summary>
        public void AddHealthProgressBar(IDamageStateProxy damageState)
        {
            EnsureContainers();
            // The proxy is replaced even when the bar exists, so a second call points the bar at
            // the new state.
            _damageState = damageState;
            if (_healthProgressBar == null)
            {
                _healthProgressBar = Create<ResourceProgresBar>(HealthProgressBarPrefab, _persistentContainer);
                _healthProgressBar.SetCapacity(HealthCapacity);
            }

            UpdateHealth();
        }

        public void RemoveHealthProgressBar()
        {
            _damageState = null;
            DestroyPart(ref _healthProgressBar);
        }

        public void ShowInfoBubble(string icon, UnityAction onClick)
        {
            // Only one info bubble exists at a time; an earlier one of either kind is destroyed
            // first.
            HideInfoBubble();
            EnsureContainers();
            _infoBubble = Create<Transform>(InfoBubblePrefab, _persistentContainer).gameObject;
            // The first Image found under the bubble gets the icon, and the bubble's Button gets
            // the click handler.
            _infoBubble.GetComponentInChildren<Image>().SetLoadableSprite(icon);
            _infoBubble.GetComponent<Button>().onClick.AddListener(onClick);
        }

        /// <summary>
        /// The bubble is the menu button of that type, over the item.
        /// </summary>
        public void ShowInfoBubble(CanvasButtonType type, UnityAction onClick)
        {
            HideInfoBubble();
            EnsureContainers();
            var button = Create<MapItemMenuButton>(MenuButtonPrefab, _persistentContainer);
            button.Init(type, onClick);
            _infoBubble = button.gameObject;
        }

        public void HideInfoBubble()
        {
            if (_infoBubble != null)
            {
                Destroy(_infoBubble);
                _infoBubble = null;
            }
        }

        public void AddUserName()
        {
            EnsureContainers();
            if (_userName == null)
            {
                _userName = Create<Text>(UserNamePrefab, _persistentContainer);
            }

            _userName.text = _caption;
            // With no caption the label exists but is hidden.
            _userName.gameObject.SetActive(!string.IsNullOrEmpty(_caption));
        }

        public void RemoveUserName()
        {
            DestroyPart(ref _userName);
        }

        protected override void UpdateShowMenu()
        {
            if (_menuContainer != null)
            {
                // The menu shows only while it is open and the item is not hidden.
                _menuContainer.gameObject.SetActive(_menuShown && !_hidden);
            }
        }

        protected override void SetVisible(bool enable)
        {
            if (_persistentContainer != null)
            {
                // Only the persistent container follows the visibility flag directly; the menu
                // then checks its own rule again.
                _persistentContainer.gameObject.SetActive(enable);
            }

            UpdateShowMenu();
        }

        protected override void UpdateView()
        {
            // Runs on every view update, so the bar follows the health as it changes, repairs
            // included.
            UpdateHealth();

            var scale = GetUIScaleRatio();
            // The persistent parts sit at the top anchor and the menu at the bottom anchor, both
            // offset from the followed point.
            Place(_persistentContainer, FollowPoint + _topGuiAnchor, scale);
            // A closed menu is not moved, so its position is refreshed only while it is shown.
            if (_menuShown)
            {
                Place(_menuContainer, FollowPoint + _bottomGuiAnchor, scale);
            }
        }

        private void Place(RectTransform container, Vector3 worldPoint, float scale)
        {
            // Containers are made lazily, so an item that never showed any GUI has nothing to
            // place.
            if (container == null)
            {
                return;
            }

            container.anchoredPosition = _cameraManager.GetCanvasPosition(_camera, worldPoint);
            container.localScale = Vector3.one * scale;
        }

        private void UpdateHealth()
        {
            if (_healthProgressBar != null && _damageState != null)
            {
                // Example: a HealthPercent of 0.456 gives 45.6, rounded to 46 of 100.
                _healthProgressBar.SetValue(Mathf.RoundToInt(_damageState.HealthPercent * HealthCapacity));
            }
        }

        private void EnsureContainers()
        {
            // Runs only once; every method that creates or fills a part calls it first, so each
            // part has a parent to go under.
            if (_persistentContainer != null)
            {
                return;
            }

            var containerName = "MapItemUI_" + _parentName;
            _persistentContainer = CreateContainer(containerName,
                _dynamicCanvas != null ? _dynamicCanvas.PersistentContainer : transform);
            _menuContainer = CreateContainer(containerName + "_Menu",
                _dynamicCanvas != null ? _dynamicCanvas.TemporaryContainer : transform);
            _labels = Create<MapItemMenuLabels>(MenuLabelsPrefab, _menuContainer);

            // New containers take the current hidden and menu states at once instead of waiting
            // for the next change.
            _persistentContainer.gameObject.SetActive(!_hidden);
            UpdateShowMenu();
        }

        private static T Create<T>(string prefabId, Transform parent) where T : Component
        {
            var prefab = ResourceStorage.Instance.Get<GameObject>(prefabId);
            var instance = prefab.Asset.InstantiateInParent(parent, false);
            // The instance takes the prefab asset's name.
            instance.name = prefab.Asset.name;
            return instance.EnsureComponent<T>();
        }

        private static void DestroyPart<T>(ref T part) where T : Component
        {
            if (part != null)
            {
                Destroy(part.gameObject);
                // Clearing the field lets the next Add or Show make a fresh part.
                part = null;
            }
        }

        private void ClearButtons()
        {
            foreach (var button in _buttons.Values)
            {
                // Skips buttons whose objects were already destroyed, for example along with their
                // container.
                if (button != null)
                {
                    Destroy(button.gameObject);
                }
            }

            _buttons.Clear();
        }

        public override void Dispose()
        {
            ClearButtons();
            // The parts are children of the two containers, so destroying the containers below
            // removes them; only the references need clearing here.
            _tooltip = null;
            _timeProgressBar = null;
            _healthProgressBar = null;
            _damageState = null;
            _infoBubble = null;
            _userName = null;
            _labels = null;

            if (_persistentContainer != null)
            {
                Destroy(_persistentContainer.gameObject);
                _persistentContainer = null;
            }

            if (_menuContainer != null)
            {
                Destroy(_menuContainer.gameObject);
                _menuContainer = null;
            }

            base.Dispose();
        }
    }
}
