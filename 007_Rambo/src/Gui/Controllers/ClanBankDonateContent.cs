/*
 * Drives a clan-bank donation panel: it shows the clan's and the player's resource bars, lets the
 * player choose amounts to donate per resource, and previews the donation experience and level
 * this would give. Init must run first. It subscribes to shared-logic events, builds one clan bar,
 * one player bar and one donate element per donateable resource, and then calls UpdateView, which
 * recomputes every element from the current data. Changing a donate element re-runs the experience
 * preview and the button state. OnDonate checks the clan's storage room, then the player's funds,
 * then asks for confirmation, and refreshes the view after the donation. Chest-open results are
 * queued and played one at a time. Dispose detaches the event handlers that Init attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Resources;
using Elravan.SharedLogic;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Elements.Tooltips;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// IDisposable is here because Init subscribes to shared-logic events and Dispose is where
    /// those handlers are removed again.
    /// </summary>
    public class ClanBankDonateContent : MonoBehaviour, IDisposable
    {
        // Components in prefab
        [SerializeField]
        private ResourceProgressElement _resourceProgressPrefab;
        [SerializeField]
        private RectTransform _clanResourcesContainer;
        [SerializeField]
        private RectTransform _playerResourcesContainer;
        [SerializeField]
        private ResourceDonateElement _resourceDonatePrefab;
        [SerializeField]
        private RectTransform _donateResourcesContainer;
        /// <summary>
        /// Added, in the tooltip parent's local space, to the clicked element's position when a
        /// tooltip is placed.
        /// </summary>
        [SerializeField]
        private Vector2 _tooltipOffset;
        [SerializeField]
        private Text _levelText;
        [SerializeField]
        private BoostHeroDialogProgressBar _expProgressBar;
        [SerializeField]
        private Image _rewardImage;
        [SerializeField]
        private Text _rewardCountText;
        [SerializeField]
        private Button _donateButton;
        [SerializeField]
        private Text _donateButtonText;
        [SerializeField]
        private Button _resetLimitButton;
        [SerializeField]
        private Text _resetLimitButtonText;
        [SerializeField]
        private ResourceTooltip _resourceTooltip;
        [SerializeField]
        private SpritesMap _spritesMap;
        /// <summary>
        /// Desaturated and locked by UpdateView when no donate element is both visible and still
        /// under its limit.
        /// </summary>
        [SerializeField]
        private Tutorial.SpecialButton _maxDonateButton;

        // Models
        private ISharedLogic _logic;
        private IDataCenter _dataCenter;
        private IGuiManager _guiManager;
        private Fx.Chest.OpenChestManager _openChestManager;

        // Res
        private Dictionary<string, ResourceProgressElement> _clanResources = new Dictionary<string, ResourceProgressElement>();
        private Dictionary<string, ResourceProgressElement> _playerResources = new Dictionary<string, ResourceProgressElement>();
        private Dictionary<string, ResourceDonateElement> _donateResources = new Dictionary<string, ResourceDonateElement>();
        /// <summary>
        /// UpdateView overwrites this with its argument and sets it back to true when it finishes,
        /// so updates that arrive outside UpdateView (clan ItemChanged, donate value changes) are
        /// animated.
        /// </summary>
        private bool _updateAnimated = true;

        /// <summary>
        /// Supplied by Init and invoked before the panel navigates to another screen.
        /// </summary>
        private event Action _close;

        // Model
        private IResource<Sprite> _resource;
        /// <summary>
        /// Number of extra experience thresholds extrapolated past the defined donation levels, so
        /// the bar still has steps beyond the last defined level.
        /// </summary>
        private const int _generatedLevelsCount = 70;
        // Timer
        private IEnumerator _donateTextUpdateTimer;

        /// <summary>
        /// FIFO queue of pending chest presentations; the head entry is the one currently being
        /// shown and is removed only when the manager reports completion.
        /// </summary>
        private List<Action> _openChestActions = new List<Action>();

        #region Public

        public void Init(ISharedLogic sharedLogic, IDataCenter dataCenter, IGuiManager guiManager, [NotNull] Action close)
        {
            _logic = sharedLogic;
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _close = close;

            // Each handler is removed before it is added, so calling Init again does not attach it
            // twice.
            _logic.Data.self.openChestResultsChanged -= OnOpenChestResultsChanged;
            _logic.Data.self.openChestResultsChanged += OnOpenChestResultsChanged;

            _logic.Data.self.clanDonateLimitResetsChanged -= OnClanDonateLimitReset;
            _logic.Data.self.clanDonateLimitResetsChanged += OnClanDonateLimitReset;

            _logic.Clan.resources.ItemChanged -= UpdateClanResourcesView;
            _logic.Clan.resources.ItemChanged += UpdateClanResourcesView;

            // A manager is created on every Init; its Complete event advances the chest queue.
            _openChestManager = new Fx.Chest.OpenChestManager(_logic);
            _openChestManager.Complete += OpenChestManagerOnComplete;

            // The elements must exist before UpdateView, because UpdateView indexes the three
            // dictionaries by every donateable resource.
            InitializeResourceProgresses();
            InitializeExpProgress();
            // The first draw is not animated and also refreshes the clan bars, which otherwise
            // update only through ItemChanged.
            UpdateView(false, true);

            Statistic.Events.OpenWindowEvent statEvent;
            // The window-open statistic is sent only when the event can be created.
            if (Statistic.StatisticSystem.TryCreateEvent(out statEvent, false))
            {
                statEvent.ReasonType = "ClanContributionWindow";
                Statistic.StatisticSystem.SendEvent(statEvent);
            }
        }

        #endregion Public

        #region Initialize

        /// <summary>
        /// Clears earlier clones, keeping Text children (labels) and the donate prefab, which sits
        /// inside its own container and is cloned from there. It then creates a clan bar, a player
        /// bar and a donate element for each donateable resource, all sharing one sprite.
        /// </summary>
        private void InitializeResourceProgresses()
        {
            _clanResourcesContainer.RemoveAllChildren(go => go.GetComponent<Text>() == null);
            _playerResourcesContainer.RemoveAllChildren(go => go.GetComponent<Text>() == null);
            _donateResourcesContainer.RemoveAllChildren(go => go != _resourceDonatePrefab.gameObject);
            foreach (string resource in _dataCenter.ClanManager.Resources.DonateableResources)
            {
                Sprite sprite = _spritesMap.GetSprite(resource);
                ResourceProgressElement element = _resourceProgressPrefab.gameObject.InstantiateInParent<ResourceProgressElement>(_clanResourcesContainer, false);
                element.Init(sprite);
                _clanResources[resource] = element;

                element = _resourceProgressPrefab.gameObject.InstantiateInParent<ResourceProgressElement>(_playerResourcesContainer, false);
                element.Init(sprite);
                _playerResources[resource] = element;

                ResourceDonateElement donateElement = _resourceDonatePrefab.gameObject.InstantiateInParent<ResourceDonateElement>(_donateResourcesContainer, false);
                donateElement.Init(resource, sprite);
                // Every change to a donate amount feeds the experience preview and the button
                // state.
                donateElement.OnValueChanged += OnDonateResourceValueChanged;
                _donateResources[resource] = donateElement;
            }
        }

        /// <summary>
        /// Picks the price of the next limit reset by the number of resets done so far, clamped to
        /// the last entry. With costs [10, 20, 50]: null resets gives index 0, so 10; 5 resets
        /// gives index 2, so 50.
        /// </summary>
        private int GetResetCost()
        {
            int resetIndex = _logic.Data.self.clanDonateLimitResets ?? 0;
            int[] resetCost = _logic.Defs.clan.clanDonateLimitResetCost;
            int maxResetIndex = (resetIndex >= resetCost.Length) ? resetCost.Length - 1 : resetIndex;
            return resetCost[maxResetIndex];
        }

        /// <summary>
        /// Asks for confirmation of a paid limit reset priced in the "real" resource, with a cost
        /// check on the dialog. On OK it only issues the command; the view is redrawn through
        /// clanDonateLimitResetsChanged, which calls OnClanDonateLimitReset.
        /// </summary>
        public void ResetDonateLimits()
        {
            int cost = GetResetCost();
            PlayerResources playerResources = PlayerResources.Create(new Dictionary<string, int> { { "real", cost } });

            SimpleDialog dialog = _guiManager.ShowDialog<SimpleDialog>();
            dialog.InitOkDialog("clan_donate_window_reset_title".Localize(), "clan_donate_window_reset_desc".Localize(cost, _logic.Data.self.player.resources["real"]), cost.ToString().AsLocalized(), false);
            dialog.InitCostCheck(playerResources);
            dialog.OnOkCallback += () => _logic.Commands.ResetClanDonateResourcesLimitForReal();
        }

        /// <summary>
        /// Builds the bar's threshold list from the defined level experience values, then extends
        /// it by a fixed step equal to the difference of the last two definitions. With last values
        /// 900 and 1000 the step is 100, so the generated entries are 1100, 1200 and so on. At
        /// least two level definitions are needed for the step.
        /// </summary>
        private void InitializeExpProgress()
        {
            var clanDonateLevels = _logic.Defs.clanDonateLevels;
            int[] levelsValues = new int[clanDonateLevels.Length + _generatedLevelsCount];
            for (int i = 0; i < levelsValues.Length; i++)
            {
                if (i < clanDonateLevels.Length)
                {
                    levelsValues[i] = clanDonateLevels[i].exp;
                }
                else
                {
                    int step = clanDonateLevels[clanDonateLevels.Length - 1].exp - clanDonateLevels[clanDonateLevels.Length - 2].exp;
                    levelsValues[i] = levelsValues[i - 1] + step;
                }
            }

            _expProgressBar.Init(levelsValues, false);
        }

        #endregion Initialize

        #region Click callbacks

        /// <summary>
        /// The reset counter is ignored; a reset only needs a full, non-animated redraw.
        /// </summary>
        private void OnClanDonateLimitReset(int? resetCounter)
        {
            UpdateView(false);
        }

        /// <summary>
        /// Finds the resource by matching the clicked GameObject, first among clan bars and then
        /// among player bars. A miss yields a default pair with a null Key, which sends the search
        /// on to the next dictionary and finally to the error log.
        /// </summary>
        public void OnResourceClicked(Object element)
        {
            string resource = _clanResources.FirstOrDefault(r => r.Value.gameObject == element).Key;
            if (resource != null)
            {
                OnClanResourceClicked(resource, (GameObject)element);
                return;
            }

            resource = _playerResources.FirstOrDefault(r => r.Value.gameObject == element).Key;
            if (resource != null)
            {
                OnPlayerResourceClicked(resource, (GameObject)element);
                return;
            }

            Tracer.LogError("Unregistred progress element! " + element, TagType.GUI);
        }

        /// <summary>
        /// The initializer fills the shared tooltip. The element's world position is then converted
        /// into the tooltip parent's local space and shifted by _tooltipOffset.
        /// </summary>
        private void ShowResourceTooltip(ResourceTooltipInitializer initializer, GameObject element)
        {
            initializer.Initialize(_resourceTooltip);
            _resourceTooltip.transform.localPosition = _resourceTooltip.transform.parent.worldToLocalMatrix.MultiplyPoint(element.transform.position) + (Vector3)_tooltipOffset;
        }

        public void OnClanResourceClicked(string resType, GameObject element)
        {
            ShowResourceTooltip(new ClanResourceTooltipInitializer(_logic, resType), element);
        }

        public void OnPlayerResourceClicked(string resType, GameObject element)
        {
            ShowResourceTooltip(new PlayerResourceTooltipInitializer(_logic, resType), element);
        }

        #endregion Click callbacks

        /// <summary>
        /// Handler for clan resource changes and also called by UpdateView. Resources without a
        /// clan bar are ignored, a null value counts as 0, and a bar whose capacity is 0 is hidden.
        /// The matching donate element's limits are set to what remains of the level's donation
        /// allowance and to the free room in clan storage.
        /// </summary>
        private void UpdateClanResourcesView(string resource, int? value)
        {
            if (_clanResources.ContainsKey(resource))
            {
                long capacity = _dataCenter.ClanManager.GetResourceCapacity(resource);
                bool capacityIsExisting = capacity > 0;

                int resourceValue = value.HasValue ? value.Value : 0;
                _clanResources[resource].gameObject.SetActive(capacityIsExisting);
                _clanResources[resource].SetCapacity(capacity);
                _clanResources[resource].SetValue(resourceValue, _updateAnimated);

                int donated = 0;
                if (_logic.Data.self.clanDonateResources != null)
                {
                    _logic.Data.self.clanDonateResources.TryGetValue(resource, out donated);
                }
                int restMax = _logic.Queries.GetClanDonateLevelDef().limitResources[resource] - donated;
                _donateResources[resource].SetLimits(restMax, GetMaxDonateCapacity(resourceValue, capacity));
            }
        }

        /// <summary>
        /// Обновляет все данные на вьюшке. Должен вызываться каждый раз, как изменяются данные, которые выводятся
        /// на вьюшке
        /// </summary>
        /// <param name="animated">Флаг, что значения бар-эелментов на вьюшке должны меняться плавно</param>
        private void UpdateView(bool animated, bool withClanResView = false)
        {
            // The Unity equality operator reports a destroyed component as null, so callbacks
            // arriving after destruction stop here.
            if (this == null || gameObject == null)
            {
                return;
            }

            _updateAnimated = animated;

            var levelDef = _logic.Queries.GetClanDonateLevelDef();
            bool canDonateToClan = true;
            bool disableSpecialButton = true;

            // For each resource this sets the player bar and decides whether its donate element is
            // still under the level's allowance.
            foreach (string resource in _dataCenter.ClanManager.Resources.DonateableResources)
            {
                int playerResource = _dataCenter.PlayerModel.GetResource(resource);
                int playerCapacity = _dataCenter.PlayerModel.GetCapacity(resource);
                int clanResource = _dataCenter.ClanManager.GetResource(resource);
                long clanCapacity = _dataCenter.ClanManager.GetResourceCapacity(resource);
                int maxDonate = GetMaxDonateCapacity(clanResource, clanCapacity);

                if (withClanResView)
                {
                    UpdateClanResourcesView(resource, clanResource);
                }

                _playerResources[resource].SetCapacity(playerCapacity);
                _playerResources[resource].SetValue(playerResource, _updateAnimated);
                int donated = 0;
                if (_logic.Data.self.clanDonateResources != null)
                {
                    _logic.Data.self.clanDonateResources.TryGetValue(resource, out donated);
                }
                int restMax = levelDef.limitResources[resource] - donated;

                // When the allowance is used up, the element is filled with the full limit and
                // disabled with the limit-reached text instead of being reset to zero.
                bool resourceAvailable = restMax > 0;
                if (resourceAvailable)
                {
                    _donateResources[resource].SetLimits(restMax, maxDonate);
                    _donateResources[resource].SetValue(0);
                }
                else
                {
                    _donateResources[resource].SetLimits(levelDef.limitResources[resource], levelDef.limitResources[resource] + 1);
                    _donateResources[resource].SetValue(levelDef.limitResources[resource]);
                }
                _donateResources[resource].SetEnabled(resourceAvailable, "clan_donate_window_limit_reached".Localize());

                // An element is visible only if the current level grants an allowance for it and
                // the clan has storage capacity for it.
                bool resourceAvailableAtLevel = levelDef.limitResources[resource] > 0;
                _donateResources[resource].gameObject.SetActive(resourceAvailableAtLevel && clanCapacity > 0);

                // canDonateToClan ends up true only when no resource has allowance left;
                // UpdateButtonText then shows the cooldown timer.
                if (resourceAvailable)
                {
                    canDonateToClan = false;
                }

                // One visible resource with allowance left is enough to enable the max-donate
                // button.
                if (resourceAvailable && resourceAvailableAtLevel && clanCapacity > 0)
                {
                    disableSpecialButton = false;
                }
            }

            UpdateExp(_updateAnimated);
            UpdateReward();
            UpdateButtonText(canDonateToClan);
            UpdateDonateButtons();
            // The flag is set back to true here, after every child update has used the caller's
            // value.
            _updateAnimated = true;
            _maxDonateButton.Desaturate(disableSpecialButton, this);
            _maxDonateButton.Lock(disableSpecialButton, this);
        }

        /// <summary>
        /// Free room in clan storage, clamped at zero. With capacity 5000 and value 4200 it returns
        /// 800; with value 5200 it returns 0. The capacity is cast to int before subtracting.
        /// </summary>
        private int GetMaxDonateCapacity(int clanResourceValue, long clanResourceCapacity)
        {
            int maxResourceDonation = (int) clanResourceCapacity - clanResourceValue;
            return maxResourceDonation < 0 ? 0 : maxResourceDonation;
        }

        /// <summary>
        /// Removes the handlers added in Init and releases the reward sprite handle.
        /// </summary>
        public void Dispose()
        {
            _clanResources.Clear();
            _playerResources.Clear();
            _donateResources.Clear();

            _logic.Data.self.openChestResultsChanged -= OnOpenChestResultsChanged;
            _logic.Data.self.clanDonateLimitResetsChanged -= OnClanDonateLimitReset;
            _logic.Clan.resources.ItemChanged -= UpdateClanResourcesView;
            if (_resource != null)
            {
                _resource.Dispose();
            }
        }

        /// <summary>
        /// The bar is given the stored experience as both its current and target value, so no
        /// preview segment is shown. The level label displays the zero-based level plus one.
        /// </summary>
        private void UpdateExp(bool animated)
        {
            int exp = _logic.Data.self.player.clanDonateExp ?? 0;
            if (animated)
            {
                _expProgressBar.SetValueAnimated(exp, exp, 1.0f, false);
            }
            else
            {
                _expProgressBar.SetValue(exp, exp, null);
            }
            _levelText.text = (_logic.Queries.GetClanDonateLevel() + 1).ToString();
        }

        /// <summary>
        /// Shows the first reward of the next level. The icon comes from the chest or the hero
        /// boost definition, whichever the reward names. The count label appears only for counts
        /// above one, for example "x3".
        /// </summary>
        private void UpdateReward()
        {
            var levelDef = _logic.Queries.GetClanDonateNextLevelDef();
            var reward = levelDef.rewards.First();

            string icon = null;
            int count = reward.count;

            if (reward.type.chestId != null)
            {
                var chestDef = _logic.Defs.chests[reward.type.chestId];
                icon = chestDef.icon;
            }
            else if (reward.type.heroBoostConsumable != null)
            {
                var boostDef = _logic.Defs.heroBoostConsumables[reward.type.heroBoostConsumable];
                icon = boostDef.icon;
            }

            if (_resource != null)
            {
                _resource.Dispose();
            }
            // The previous handle was disposed above, so only one reward sprite is held at a time;
            // the image is set whenever the asset arrives.
            _resource = ResourceStorage.Instance.Get<Sprite>(icon);
            _resource.GetAsset(sprite =>
            {
                _rewardImage.sprite = sprite;
            });

            if (count > 1)
            {
                _rewardCountText.gameObject.SetActive(true);
                _rewardCountText.text = "x" + count;
            }
            else
            {
                _rewardCountText.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Any running timer is stopped first, so repeated calls never stack timers. When every
        /// limit is exhausted, a one-second repeating timer starts and the text is set immediately
        /// rather than after the first tick.
        /// </summary>
        private void UpdateButtonText(bool allDonateElemetsAreDisabled)
        {
            this.StopBehaviourTimer(ref _donateTextUpdateTimer);

            if (allDonateElemetsAreDisabled)
            {
                _donateTextUpdateTimer = this.StartBehaviourTimer(1f, true, SetupButtonTimerText);
                SetupButtonTimerText();
            }
            else
            {
                _donateButtonText.text = "clan_donate_window_donate".Localize();
            }
        }

        /// <summary>
        /// Remaining cooldown is last donation time + cooldown − now. For example 1,000,000 +
        /// 3,600,000 − 2,000,000 = 2,600,000 ms remaining is shown formatted. Once it reaches zero,
        /// the timer stops and the logic is asked to reset the limits, with a non-animated redraw
        /// afterwards.
        /// </summary>
        private void SetupButtonTimerText()
        {
            long timeToReset = (long)(_logic.Data.self.clanDonateTime ?? 0);
            timeToReset += (long)_logic.Defs.clan.clanDonateCooldown;
            timeToReset -= _logic.TimeProvider.GetTime();

            if (timeToReset > 0)
            {
                _donateButtonText.text = "clan_donate_window_timer".Localize(Converter.MsToFormatedString(timeToReset, false, false));
            }
            else
            {
                this.StopBehaviourTimer(ref _donateTextUpdateTimer);
                _logic.Commands.TryResetClanDonateResourcesLimit(() =>
                {
                    UpdateView(false);
                });
            }
        }

        /// <summary>
        /// Collects only enabled elements with a positive amount, so it returns an empty dictionary
        /// when nothing is selected or every limit is used up.
        /// </summary>
        private Dictionary<string, int> GetDonateResources()
        {
            var toDonate = new Dictionary<string, int>();
            foreach (string resource in _dataCenter.ClanManager.Resources.DonateableResources)
            {
                if (!_donateResources[resource].IsEnabled)
                {
                    continue;
                }
                int value = _donateResources[resource].GetValue();
                if (value > 0)
                {
                    toDonate[resource] = value;
                }
            }
            return toDonate;
        }

        /// <summary>
        /// Previews the effect of the current selection. The selected amounts are turned into
        /// experience and added to the stored experience to get the resulting level. If that level
        /// would pass the maximum, the target becomes the current level's threshold plus the
        /// donation; otherwise it is the total experience. The label is capped at the maximum
        /// level.
        /// </summary>
        private void UpdatePossibleExp(bool animated)
        {
            Dictionary<string, int> toDonate = GetDonateResources();
            int donationExp = _logic.Queries.ClanDonateResourcesToExp(toDonate);
            int restOnLevel = _logic.Data.self.player.clanDonateExp ?? 0;
            int newLevel = _logic.Queries.ClanDonateExpToLevel(restOnLevel + donationExp);
            int maxLevel = _logic.Queries.GetMaxClanDonateLevel();

            int maxExp = (newLevel + 1 > maxLevel) ? _logic.Queries.GetClanDonateLevelDef().exp + donationExp : restOnLevel + donationExp;
            if (animated)
            {
                _expProgressBar.SetValueAnimated(restOnLevel, maxExp, 0.5f, false);
            }
            else
            {
                _expProgressBar.SetValue(restOnLevel, maxExp, null);
            }
            _levelText.text = Math.Min(newLevel + 1, maxLevel).ToString();
        }

        private void OnDonateResourceValueChanged(string resource, int value)
        {
            UpdatePossibleExp(_updateAnimated);
            UpdateDonateButtons();
        }

        /// <summary>
        /// The reset-limit button replaces the donate button only when nothing is selected and at
        /// least one resource's allowance is used up. Otherwise the donate button is shown,
        /// clickable only with a selection and desaturated when it cannot be clicked.
        /// </summary>
        private void UpdateDonateButtons()
        {
            var donatingResources = GetDonateResources();
            bool donationPossible = donatingResources.Count > 0;
            if (!donationPossible && LimitReached())
            {
                _resetLimitButton.gameObject.SetActive(true);
                _resetLimitButtonText.text = GetResetCost().ToString();
                _donateButton.gameObject.SetActive(false);
            }
            else
            {
                _resetLimitButton.gameObject.SetActive(false);
                _donateButton.gameObject.SetActive(true);
            }
            if (_donateButton.gameObject.activeInHierarchy)
            {
                _donateButton.interactable = donationPossible;
                GuiEffect.DesaturateEnable(!_donateButton.interactable, _donateButton.gameObject, this);
            }
        }

        /// <summary>
        /// True when any resource's donated amount is at or above the current level's limit. A null
        /// donation record returns false, and resources missing from it are skipped.
        /// </summary>
        private bool LimitReached()
        {
            if (_logic.Data.self.clanDonateResources == null)
            {
                return false;
            }
            foreach (string resource in _dataCenter.ClanManager.Resources.DonateableResources)
            {
                if (!_logic.Data.self.clanDonateResources.ContainsKey(resource))
                {
                    continue;
                }
                if (_logic.Data.self.clanDonateResources[resource] >= _logic.Queries.GetClanDonateLevelDef().limitResources[resource])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// If clan storage has room, ResourceSpendTool checks the player's funds: its first
        /// callback continues to ConfirmDonate, and its second closes this panel and reopens the
        /// clan view and bank dialog when the market screen closes. If clan storage is full, a
        /// dialog is shown whose button opens the clan market for members allowed to edit carrier
        /// items, or just closes the panel for other members.
        /// </summary>
        public void OnDonate()
        {
            var toDonate = GetDonateResources();
            var cost = PlayerResources.Create(toDonate);

            if (_dataCenter.ClanManager.CanPassResourcesLimits(cost))
            {
                ResourceSpendTool.Process(cost, _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources, (bool enough, bool builders) =>
                {
                    ConfirmDonate(cost, enough);
                }, () =>
                {
                    _close?.Invoke();
                    _guiManager.TryGet<ScreenMarket>(screenMarket =>
                    {
                        screenMarket.CloseCallback += () =>
                        {
                            _guiManager.ShowGui(_dataCenter, _logic.Clan);
                            _guiManager.ShowDialog<ClanBankDialog.ClanBankDialog>(true).Init();
                        };
                    });
                }, null);
            }
            else
            {
                bool canEdit = _dataCenter.ClanManager.GetSelfRole().CanEditCarrierItems();
                var text = canEdit ? "goto_button" : "ok_button";
                Action act = canEdit ? () =>
                {
                    _close.Invoke();
                    _guiManager.ShowScreen<ScreenClanMarket>(true).Init(MarketType.ClanEconomy);
                } : (Action)(() =>
                {
                    _close.Invoke();
                });

                var dlg = _guiManager.ShowDialog<SimpleDialog>();
                dlg.InitOkDialog("storage_limits_reached_title".Localize(), "storage_limits_reached_text".Localize(), text.Localize());
                dlg.OnOkCallback += act;
            }
        }

        /// <summary>
        /// Sets each visible donate element to the free room in clan storage. Visible resources
        /// with no free room are gathered under their localized names and reported together in one
        /// alert.
        /// </summary>
        public void SetMaxDonateValues()
        {
            var overLimitResources = new List<string>();

            foreach (string resource in _dataCenter.ClanManager.Resources.DonateableResources)
            {
                if (_donateResources[resource].gameObject.activeSelf)
                {
                    int maxValue = GetMaxDonateCapacity(_dataCenter.ClanManager.GetResource(resource),
                        _dataCenter.ClanManager.GetResourceCapacity(resource));
                    if (maxValue > 0)
                    {
                        _donateResources[resource].SetValue(maxValue);
                    }
                    else
                    {
                        overLimitResources.Add(resource.Localize());
                    }
                }
            }

            if (overLimitResources.Count > 0)
            {
                _guiManager.ShowAlert("clan_bank_max_donation_reached_alert".Localize(string.Join(", ", overLimitResources.ToArray())));
            }
        }

        /// <summary>
        /// When the player has enough, a yes/no dialog showing the cost must be accepted first;
        /// otherwise the donation goes straight to DoDonate with enough set to false.
        /// </summary>
        private void ConfirmDonate(PlayerResources cost, bool enough)
        {
            if (enough)
            {
                SimpleDialog dialog = _guiManager.ShowDialog<SimpleDialog>();
                dialog.InitYesNoDialog("clan_donate_window_confirm_title".Localize(),
                                       "clan_donate_window_confirm_desc".Localize(),
                                       "yes_button".Localize(),
                                       "no_button".Localize());
                dialog.InitResView(cost, "real");
                dialog.OnYesCallback += () =>
                {
                    DoDonate(cost, enough);
                };
            }
            else
            {
                DoDonate(cost, enough);
            }
        }

        /// <summary>
        /// The negated flag is passed to the clan manager, and the view is redrawn animated when
        /// the donation completes.
        /// </summary>
        private void DoDonate(PlayerResources cost, bool enough)
        {
            _dataCenter.ClanManager.DonateResources(cost.GetData(), !enough, () =>
            {
                UpdateView(true);
            });
        }


        /// <summary>
        /// Appends one action per result. Playback starts only if the queue was empty; otherwise
        /// the entry being shown will advance the queue when it completes. Each action captures its
        /// own copy of the result info.
        /// </summary>
        private void OnOpenChestResultsChanged(OpenChestResultInfo[] openChestResultInfos)
        {
            bool isNewActions = _openChestActions.Count == 0;

            foreach (var info in openChestResultInfos)
            {
                OpenChestResultInfo infoLink = info;
                _openChestActions.Add(() => _openChestManager.ShowChestResult(infoLink.chest, infoLink.result, true));
            }

            if (isNewActions)
            {
                ShowChestOpen();
            }
        }

        /// <summary>
        /// Runs the head action without removing it, and does nothing when the queue is empty.
        /// </summary>
        private void ShowChestOpen()
        {
            _openChestActions.FirstOrDefault()?.Invoke();
        }

        /// <summary>
        /// Drops the finished head entry and starts the next one, if any.
        /// </summary>
        private void OpenChestManagerOnComplete()
        {
            _openChestActions.RemoveAt(0);
            ShowChestOpen();
        }
    }
}
