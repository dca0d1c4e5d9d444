/*
 * Fills in the expanded view of one battle report: an aggressor header, squad rows, lost rating,
 * lost resources, and buttons for revenge preview, replay, sharing and insurance. Awake maps
 * resource keys to their rows and wires the buttons; Init then picks one of four loss blocks and,
 * when resources were lost, draws them and the VIP insurance block. The VIP block is redrawn when
 * the player's insurance expense changes and after an insurance command completes, and it may
 * start a one-second countdown tick. Replay and share use one request pattern, one overlay field
 * and one error handler, and OnDestroy releases the tick and the data subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui.Controllers.Chat;
using Rambo.Chat;
using Rambo.Utils;
using Elravan.Server;
using Elravan.Common;
using Rambo.Battle.Initialization;
using lanvetor.rambo;
using Rambo.SharedLogic;
using Rambo.Services.ViewServices;
using lanvetor.rambo.battleReport;
using Rambo.Services.ModelServices;
using Rambo.Utils.GuiEffect;
using evtedor;
using evtedor.battle;
using Rambo.Gui;
using Rambo.Gui.Controllers.SubscriptionWindow;
using Rambo.Views.Behaviours;
using Rambo.Tutorial;

namespace Rambo.Gui.Controllers.BattleReports
{
    /// <summary>
    /// Report panel that supplies its own posting flags and content-shifting rules to the base
    /// class.
    /// </summary>
    public sealed class BattleReportInfo : BattleReportInfoBase
    {
        private const string InsuranceHasNotLostResourcesAlertLocaleKey = "insurance_has_not_lost_resources_alert";
        private const string InsuranceRestoreResourceLocaleKey = "insurance_restore_resource";
        private const string InsurancRequirementLocaleKey = "rentable_hero_requirement";
        private const string AvailableInsuranceFormatLocaleKey = "insurance_available_per_day";
        private const string AvailableInLocaleKey = "available_in";
        private const string BuyVipDescriptionText = "insurance_buy_vip_text";

        [SerializeField] private BattleReportInfoHeader _headerPrefab;
        [SerializeField] private BattleReportSquadsInfo _squadsInfoPrefab;

        [Header("Lost Resources")]
        [SerializeField] private Text[] _lostRatingTexts;
        [SerializeField] private BattleReportLostText _lostWood;
        [SerializeField] private BattleReportLostText _lostProduct;
        [SerializeField] private BattleReportLostText _lostBucks;
        [SerializeField] private BattleReportLostText _lostStone;
        [SerializeField] private BattleReportLostText _lostIron;
        [Space]
        [SerializeField] private GameObject _lossesExistsBlock;
        [SerializeField] private GameObject _lossesRatingBlock;
        [SerializeField] private GameObject _lossesNoneBlock;
        [SerializeField] private GameObject _lossesShieldProtectionBlock;

        [SerializeField] private Button _revengeButton;
        [SerializeField] private GameObject _revengeStamp;
        [SerializeField] private Button _replayButton;
        [SerializeField] private SpecialButton _shareButton;

        [SerializeField] private GameObject _arrowLeft;
        [SerializeField] private GameObject _arrowDown;

        [Header("VIP block")]
        [SerializeField] private GameObject _vipBlockParent;
        [SerializeField] private Button _insuranceButton;
        [SerializeField] private Text _buyVipText;
        [SerializeField] private GameObject _timer;
        [SerializeField] private Text _timerText;
        [SerializeField] private GameObject _timerParent;
        [SerializeField] private Text _availableInText;

        /// <summary>
        /// Resource key to row; SetResourcesView walks only these five keys, so any other key in
        /// the report is never shown.
        /// </summary>
        private Dictionary<string, BattleReportLostText> _lostResources;

        private BlockingOverlay _blockingOverlay;

        /// <summary>
        /// Countdown subscription, disposed before each replacement so ticks never stack, and
        /// disposed again in OnDestroy.
        /// </summary>
        private ITickEvent _timerTick;

        /// <summary>
        /// Builds the key-to-row map that SetResourcesView iterates and attaches one handler to
        /// each button.
        /// </summary>
        private void Awake()
        {
            _lostResources = new Dictionary<string, BattleReportLostText>();
            _lostResources["product"] = _lostProduct;
            _lostResources["bucks"] = _lostBucks;
            _lostResources["wood"] = _lostWood;
            _lostResources["stone"] = _lostStone;
            _lostResources["iron"] = _lostIron;

            _insuranceButton.onClick.AddListener(OnInsuranceButton);
            _replayButton.onClick.AddListener(OnReplayClicked);
            _shareButton.onClick.AddListener(OnShareClicked);
            _revengeButton.onClick.AddListener(OnPreviewClicked);
        }

        /// <summary>
        /// The base call must come first because it stores the report, shared logic and data center
        /// that every later step reads.
        /// </summary>
        public override sealed void Init(IGuiManager guiManager, lanvetor.rambo.battleReport.BattleReport battleReport, ISharedLogic sharedLogic, IDataCenter dataCenter, TouchOutsideHandler touchOutsideHandler, BattleReportCell.CreateInfoMode mode)
        {
            base.Init(guiManager, battleReport, sharedLogic, dataCenter, touchOutsideHandler, mode);

            // The header is moved to the first child and the squads to index 1, so both sit above
            // whatever the content object already holds.
            var battleReportInfoHeader = _headerPrefab.gameObject.InstantiateInParent<BattleReportInfoHeader>(_content.transform, false);
            battleReportInfoHeader.Init(battleReport.aggressorName, battleReport.aggressorLevel, battleReport.aggressorRating);
            battleReportInfoHeader.transform.SetAsFirstSibling();

            var battleReportSquadsInfo = _squadsInfoPrefab.gameObject.InstantiateInParent<BattleReportSquadsInfo>(_content.transform, false);
            battleReportSquadsInfo.Init(_battleReport.squads.Select(SquadReportData.Create), _sharedLogic, GoToHeroPresentation);
            battleReportSquadsInfo.transform.SetSiblingIndex(1);

            // One lost-rating value is written to every text that displays it.
            string lostRatingText = _battleReport.lostRating.ToString();
            _lostRatingTexts.ForEach((element) => element.text = lostRatingText);

            // When revenge is no longer possible, the button stays visible but disabled only if
            // the revenge succeeded, next to the stamp; otherwise it is hidden.
            var canRevenge = battleReport.canRevenge;
            if (canRevenge)
            {
                _revengeStamp.SetActive(false);
                _revengeButton.interactable = true;
                _revengeButton.gameObject.SetActive(true);
            }
            else
            {
                var successfullRevenge = _battleReport.successfullRevenge ?? false;
                _revengeStamp.SetActive(successfullRevenge);
                _revengeButton.interactable = false;
                _revengeButton.gameObject.SetActive(successfullRevenge);
            }

            _revengeStamp.SetActive(battleReport.successfullRevenge ?? false);
            // Replay needs a battle id, so the button is hidden when there is none.
            _replayButton.gameObject.SetActive(_battleReport.battleId != null);

            // The first matching case wins: a report with no lost resources and lostRating -5
            // shows the rating block, while the shield block needs both shieldSave and success.
            if (_battleReport.lostResources != null && _battleReport.lostResources.Count > 0)
            {
                _lossesExistsBlock.SetActive(true);

                SetResourcesView();
                SetVipBlockView();

                // Calling the handler once with null hooks the current expense list immediately
                // instead of waiting for the first change.
                _sharedLogic.Data.self.restorableResourcesChanged += RestorableResourcesChanged;
                RestorableResourcesChanged(null);
            }
            else if (_battleReport.lostRating.HasValue && _battleReport.lostRating.Value < 0)
            {
                _lossesRatingBlock.SetActive(true);
            }
            else if (_battleReport.shieldSave.GetValueOrDefault() && _battleReport.success)
            {
                _lossesShieldProtectionBlock.SetActive(true);
            }
            else
            {
                _lossesNoneBlock.SetActive(true);
            }

            _arrowDown.SetActive(_mode == BattleReportCell.CreateInfoMode.PointAtMapItem);

            // Without a clan the share button is desaturated, matching the alert that
            // OnShareClicked shows.
            SetReplayButton(_sharedLogic.Clan != null);
        }

        private void SetReplayButton(bool inClan)
        {
            GuiEffect.DesaturateEnable(!inClan, _shareButton.gameObject, this);
        }

        private void GoToHeroPresentation(SquadHeroReportData hero)
        {
            ScreenHeroPresentation screenHeroPresentation = _guiManager.TryGetOrCreate<ScreenHeroPresentation>(Elravan.Gui.DisplayMode.Screen, true);
            screenHeroPresentation.Init(hero);
        }

        /// <summary>
        /// Removing before adding keeps a single handler on the expense list however often this
        /// runs.
        /// </summary>
        private void RestorableResourcesChanged(lanvetor.rambo.gameData.RestorableResourcesData data)
        {
            if (_sharedLogic.Data.self.restorableResources != null)
            {
                _sharedLogic.Data.self.restorableResources.expenses.ItemChanged -= RestorableItemChanged;
                _sharedLogic.Data.self.restorableResources.expenses.ItemChanged += RestorableItemChanged;
            }
        }

        /// <summary>
        /// Only a change to the "insurance" expense redraws the VIP block; other keys are ignored.
        /// </summary>
        private void RestorableItemChanged(string key, int? count)
        {
            if (key == "insurance")
            {
                SetVipBlockView();
            }
        }

        /// <summary>
        /// Each of the five rows gets the report's insured flag and its amount; a key missing from
        /// the report shows 0.
        /// </summary>
        private void SetResourcesView()
        {
            var hasInsurance = _battleReport.gainedInsurance ?? false;
            foreach (var resource in _lostResources)
            {
                int lostValue = 0;
                if (_battleReport.lostResources.ContainsKey(resource.Key))
                {
                    lostValue = _battleReport.lostResources[resource.Key];
                }

                resource.Value.SetData(hasInsurance, Formatter.ClipThousands(lostValue, " "));
            }
        }

        /// <summary>
        /// True only when some amount is above zero, so a report holding nothing but zero entries
        /// counts as having no losses even though Init showed the losses block.
        /// </summary>
        private bool HasLostResources()
        {
            var lostResources = _battleReport.lostResources;
            return lostResources != null && lostResources.Any(resource => resource.Value > 0);
        }

        /// <summary>
        /// True when the player model reports a non-empty overhead for these amounts;
        /// OnInsuranceButton then asks for confirmation before applying.
        /// </summary>
        private bool CheckStorageOverhead()
        {
            var lostResources = _battleReport.lostResources;
            return lostResources != null && _dataCenter.PlayerModel.GetResourcesOverhead(lostResources).Any();
        }

        /// <summary>
        /// The whole block is hidden when insurance is unavailable or this report was already
        /// insured.
        /// </summary>
        void SetVipBlockView()
        {
            var isAvailable = _sharedLogic.Queries.CheckInsuranceAvailable();

            if (isAvailable == false || _battleReport.gainedInsurance == true)
            {
                _vipBlockParent.SetActive(false);
                return;
            }

            _vipBlockParent.SetActive(true);

            // The method runs again on every expense change, so earlier desaturation is cleared
            // before the state is recomputed.
            GuiEffect.Reset(_insuranceButton.gameObject, this);

            long currentTime = _sharedLogic.TimeProvider.GetTime();

            var hasActiveInsurance = _sharedLogic.Queries.CheckInsuranceActive(currentTime);

            int insuranceAmount = _sharedLogic.Queries.GetInsuranceConsumableAmount(currentTime);

            // The timer area stays hidden unless an active insurance branch below turns it on.
            _timerParent.SetActive(false);

            // Without active insurance the button stays clickable, and OnInsuranceButton opens the
            // subscription window.
            if (!hasActiveInsurance)
            {
                if (_dataCenter.SubscriptionModel.IsSubscriptionActive(ReservedDefId.NarcosClubSubscription))
                {
                    // With the subscription active, the text names the nearest tier that has the
                    // insurance feature.
                    int? NcTierIndexInsurance = _dataCenter.SubscriptionModel.FindNearestTierWithFeature(ReservedDefId.NarcosClubSubscription, ReservedDefId.ResourceInsurance, 0);
                    LocalizedString tierNameLocale = _dataCenter.SubscriptionModel.GetTierNameLocaleKey(ReservedDefId.NarcosClubSubscription, NcTierIndexInsurance.Value).Localize();

                    _buyVipText.text = InsurancRequirementLocaleKey.Localize(tierNameLocale).ToString();
                }
                else
                {
                    _buyVipText.text = BuyVipDescriptionText.Localize().ToString();
                }
                _insuranceButton.interactable = true;
            }
            else
            {

                bool needDesaturate = false;

                var hasConsumableInsurance = insuranceAmount > 0;

                _insuranceButton.interactable = hasConsumableInsurance;

                _buyVipText.text = InsuranceRestoreResourceLocaleKey.Localize().ToString();

                // With charges left, the text shows the count against the maximum, for example 2
                // of 3, and the button is greyed only when nothing was actually lost.
                if (hasConsumableInsurance)
                {
                    needDesaturate = !HasLostResources();

                    _timerParent.SetActive(true);

                    _timer.gameObject.SetActive(false);

                    int insuranceAmountMax = _sharedLogic.Queries.GetInsuranceMaxAmount(_sharedLogic.TimeProvider.GetTime());
                    _availableInText.text = AvailableInsuranceFormatLocaleKey.Localize(insuranceAmount, insuranceAmountMax).ToString();
                }
                else
                {
                    needDesaturate = true;

                    _timerParent.SetActive(true);
                    _timer.gameObject.SetActive(true);

                    _availableInText.text = AvailableInLocaleKey.Localize().ToString();
                    // Disposing first means that redrawing while a countdown runs keeps a single
                    // one-second tick.
                    _timerTick?.Dispose();
                    _timerTick = _sharedLogic.MapTicks.AddPeriodical(1000, true, UpdateTimer);
                }

                if (needDesaturate)
                {
                    GuiEffect.Desaturate(_insuranceButton.gameObject, this);
                }
            }
        }

        /// <summary>
        /// Remaining time is the next day start minus now, in milliseconds: a current time of 1000
        /// and an end time of 4600 show 3600 ms formatted.
        /// </summary>
        private void UpdateTimer()
        {
            long currentTime = _sharedLogic.TimeProvider.GetTime();
            double endTime = _sharedLogic.Queries.GetNextDayStartTimeCurrentOffset(currentTime);

            _timerText.text = Converter.MsToFormatedString((long)endTime - currentTime);
        }

        /// <summary>
        /// Only isMine varies: it is true when the report's target map differs from the player's
        /// primary map.
        /// </summary>
        protected override void InitBattleReportPosting(out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine)
        {
            isNpc = false;
            isAttack = false;
            isRevenge = false;
            isMine = _battleReport.targetMapId != _sharedLogic.Data.self.primaryMap;
        }

        /// <summary>
        /// Sends the insurance command for this report and redraws the VIP block and the resource
        /// rows once it completes.
        /// </summary>
        private void ApplyInsurance()
        {
            _sharedLogic.Commands.ApplyInsurance(_battleReport.id.Value, () =>
            {
                // Unity's overloaded equality makes a destroyed panel compare equal to null, so a
                // completion that arrives after the panel is closed touches nothing.
                if (this == null) return;

                SetVipBlockView();
                SetResourcesView();
            });
        }

        /// <summary>
        /// Checks run in order: no active insurance opens the subscription window, no positive
        /// losses shows an alert, storage overhead asks for confirmation, and otherwise insurance
        /// is applied at once.
        /// </summary>
        private void OnInsuranceButton()
        {
            var hasActiveInsurance = _sharedLogic.Queries.CheckInsuranceActive(_sharedLogic.TimeProvider.GetTime());
            if (hasActiveInsurance)
            {
                if (!HasLostResources())
                {
                    _guiManager.ShowAlert(InsuranceHasNotLostResourcesAlertLocaleKey.Localize());
                    return;
                }

                if (CheckStorageOverhead())
                {
                    var dialog = _guiManager.ShowDialog<SimpleDialog>();
                    dialog.InitYesNoDialog("insurance_overhead_confirmation_dialog_title".Localize(), "insurance_overhead_confirmation_dialog_text".Localize(), "yes_button".Localize(), "no_button".Localize());
                    dialog.OnYesCallback += ApplyInsurance;
                    return;
                }

                ApplyInsurance();
            }
            else
            {
                _guiManager.ShowDialog<SubscriptionWindowView>();
            }
        }

        /// <summary>
        /// The replay button is hidden only for a null id, so an empty id can still reach here and
        /// get the bad-replay dialog.
        /// </summary>
        private void OnReplayClicked()
        {
            if (!string.IsNullOrEmpty(_battleReport.battleId))
            {
                // The overlay is stored so that whichever handler ends the request can hide it.
                _blockingOverlay = BlockingOverlay.ShowConnecting(_guiManager);

                LoadReplayRequest request = new LoadReplayRequest(_battleReport.battleId);
                request.Complete += OnReplayLoaded;
                request.Error += OnError;
                request.Start();
            }
            else
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>();
                dialog.InitOkDialog("clan_war_units_badreplay_title".Localize(), "clan_war_units_badreplay_text".Localize(), "ok_button".Localize());
            }
        }

        /// <summary>
        /// Sharing needs a clan, a battle id and an available chat.
        /// </summary>
        private void OnShareClicked()
        {
            if (_sharedLogic.Clan == null)
            {
                _guiManager.ShowAlert("chat_join_the_alliance_tooltip".Localize());
                return;
            }

            if (!string.IsNullOrEmpty(_battleReport.battleId) && _dataCenter.Chat.IsAvailable)
            {
                // A report without a version first loads the replay to read its version and then
                // shares it in OnShareReplayLoaded.
                if (_battleReport.version == null)
                {
                    _blockingOverlay = BlockingOverlay.ShowConnecting(_guiManager);
                    LoadReplayRequest request = new LoadReplayRequest(_battleReport.battleId);
                    request.Complete += OnShareReplayLoaded;
                    request.Error += OnError;
                    request.Start();
                }
                else if (_battleReport.version == null || _battleReport.version != State.VERSION)
                {
                    _guiManager.ShowAlert("replay_deprecated".Localize());
                }
                else
                {
                    _dataCenter.Chat.ShareReplay(_battleReport);

                    var chatSelector = _guiManager.ShowDialog<ChatChannelSelectorView>();
                    chatSelector.SelectChat(ChatChannel.Clan);
                }
            }
            else
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>();
                dialog.InitOkDialog("clan_war_units_badreplay_title".Localize(), "clan_war_units_badreplay_text".Localize(), "ok_button".Localize());
            }
        }

        private void OnPreviewClicked()
        {
            GameStateManager.MapBattleReportPreview(_battleReport.id.Value, _battleReport.aggressorMapId);
        }

        /// <summary>
        /// Handlers are detached first so that a single request never fires twice; a null dialog
        /// means deserialization succeeded and the replay starts.
        /// </summary>
        private void OnReplayLoaded(HttpRequest request)
        {
            request.Complete -= OnReplayLoaded;
            request.Error -= OnError;

            if (_blockingOverlay != null) BlockingOverlay.Hide(_guiManager, false);
            _blockingOverlay = null;

            IReplayDataProvider dataProvider;
            var dialog = _guiManager.DeserializeReplayOrShowDialog(request.ResponseBody, out dataProvider);

            if (dialog == null)
            {
                GameStateManager.WatchReplay(_battleReport.aggressorName, dataProvider);
            }
        }

        private void OnShareReplayLoaded(HttpRequest request)
        {
            request.Complete -= OnShareReplayLoaded;
            request.Error -= OnError;

            if (_blockingOverlay != null) BlockingOverlay.Hide(_guiManager, false);
            _blockingOverlay = null;

            IReplayDataProvider dataProvider;
            var dialog = _guiManager.DeserializeReplayOrShowDialog(request.ResponseBody, out dataProvider);

            if (dialog == null)
            {
                // The version that is shared is read from the loaded replay, because the report
                // itself had none.
                _dataCenter.Chat.ShareReplay(_battleReport, (dataProvider as HaxeSerializedLocalReplay).Version);

                var chatSelector = _guiManager.ShowDialog<ChatChannelSelectorView>();
                chatSelector.SelectChat(ChatChannel.Clan);
            }
        }

        /// <summary>
        /// Serves both replay and share requests, so both completion handlers are removed; removing
        /// a handler that was never added has no effect.
        /// </summary>
        private void OnError(HttpRequest request)
        {
            request.Complete -= OnReplayLoaded;
            request.Complete -= OnShareReplayLoaded;
            request.Error -= OnError;

            if (_blockingOverlay != null) BlockingOverlay.Hide(_guiManager, false);
            _blockingOverlay = null;

            // The replay error is combined with the request's own error code before the reload
            // dialog is shown.
            GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.ReplayError, request.ErrorCode), true);
        }

        /// <summary>
        /// Unlike the base, this sets an absolute position half the panel's height plus delta below
        /// the anchor and pins the content by its top edge.
        /// </summary>
        protected override void ShiftContentDown(RectTransform thisTransform, RectTransform contentTransform, float delta)
        {
            contentTransform.anchoredPosition = new Vector2(0, thisTransform.sizeDelta.y / 2 + delta);
            contentTransform.pivot = new Vector2(0.5f, 1);
        }

        /// <summary>
        /// Pins the content by its bottom edge and then lowers the panel by the safe area's w
        /// offset on devices that have one.
        /// </summary>
        protected override void ShiftContentUp(RectTransform thisTransform, RectTransform contentTransform, float delta)
        {
            contentTransform.anchoredPosition = new Vector2(0, -thisTransform.sizeDelta.y / 2 - delta);
            contentTransform.pivot = new Vector2(0.5f, 0);

            if (DeviceSafeAreaProvider.IsSafeArea())
            {
                thisTransform.anchoredPosition -= new Vector2(0, DeviceSafeAreaProvider.SafeAreaOffsets.w);
            }
        }

        /// <summary>
        /// Releases the countdown and both data subscriptions, then lets the base remove the touch
        /// host.
        /// </summary>
        protected override void OnDestroy()
        {
            _timerTick?.Dispose();
            _sharedLogic.Data.self.restorableResourcesChanged -= RestorableResourcesChanged;
            if (_sharedLogic.Data.self.restorableResources != null)
            {
                _sharedLogic.Data.self.restorableResources.expenses.ItemChanged -= RestorableItemChanged;
            }
            base.OnDestroy();
        }
    }
}
