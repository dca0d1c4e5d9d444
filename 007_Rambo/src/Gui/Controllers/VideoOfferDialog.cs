/*
 * Runs a rewarded-video offer dialog for the Boat ad placement, showing one of three blocks
 * (watch, reward to take, not available) according to a Mode state. Start subscribes to the ads
 * manager's availability, reward and close events and to the logic's VideoRewardReceived event,
 * and OnDispose removes the same handlers. Every handler ends in UpdateView, which picks the mode.
 * A claimable reward wins. With no current ad content and an ad available, rewards are
 * preprocessed before the watch block appears. Otherwise the dialog shows not-available and
 * retries once after a delay. OnPlay shows the ad. OnTake snapshots the preprocessed prizes,
 * claims them by the last content id, then plays the prize effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Resources;
using Elravan.SharedLogic;
using Rambo.Ads;
using Rambo.Data;
using Rambo.Fx.Chest;
using Rambo.Gui.Data;
using Rambo.HeroAbilities;
using Rambo.SharedLogic;
using lanvetor.rambo;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using lanvetor.rambo.prizeReward;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/VideoOfferDialog")]
    public class VideoOfferDialog : GuiController
    {
        /// <summary>
        /// Each SetMode method returns early when already in its mode, so setting None forces the
        /// next one to redo its full setup.
        /// </summary>
        private enum Mode
        {
            None,
            WatchVideo,
            ReceiveReward,
            NotAvailable
        }

        [SerializeField] private GameObject _watchBlock;
        [SerializeField] private GameObject _watchedBlock;
        [SerializeField] private GameObject _notAvailableBlock;

        [SerializeField] private Text _timeSpendText;
        [SerializeField] private Text _watchVideoText;

        [SerializeField] private GameObject _x3Prefab;

        [SerializeField] private Button _buttonTake;
        [SerializeField] private Button _buttonPlay;

        [SerializeField] private GameObject _takeButtonThrobber;
        [SerializeField] private GameObject _playButtonThrobber;
        [SerializeField] private GameObject _notAvailableThrobber;

        [SerializeField] private Text _notAvailableText;

        [SerializeField] private GameObject _prizePrefab;
        [SerializeField] private GameObject _orPrefab;
        [SerializeField] private Transform _rewardsTakenContainer;

        /// <summary>
        /// Switches the three blocks through a predicate that picks the block to show.
        /// </summary>
        private GameObjectsGroup _group;

        /// <summary>
        /// Seconds before the single retry started from SetModeNotAvaliable.
        /// </summary>
        private const float _notAvailableTimeout = 2f;
        private const float _serviceAwaitTimeout = 10f;

        /// <summary>
        /// Set when the watch block is prepared and read when the reward is claimed.
        /// </summary>
        private string _lastContentId;

        private Mode _mode = Mode.None;

        protected override void Start()
        {
            base.Start();

            // Must exist before the first UpdateView, because every mode setter goes through it.
            _group = new GameObjectsGroup(_watchBlock, _watchedBlock, _notAvailableBlock);

            AdsManager.Instance.OnAdAvailableEvent += OnAdAvailble;
            AdsManager.Instance.OnRewardEvent += OnRewardAd;
            AdsManager.Instance.OnAdClosedEvent += OnAdClosed;

            _logic.VideoRewardReceived += onVideoRewarRecieved;

            UpdateView();
        }

        private void onVideoRewarRecieved(VideoRewardReceivedData videoRewardReceivedData)
        {
            UpdateView();
        }

        /// <summary>
        /// Same handlers as in Start; the ads manager is a shared instance, so leaving them
        /// attached would keep calling into this dialog after disposal.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            
            AdsManager.Instance.OnAdAvailableEvent -= OnAdAvailble;
            AdsManager.Instance.OnRewardEvent -= OnRewardAd;
            AdsManager.Instance.OnAdClosedEvent -= OnAdClosed;
            
            _logic.VideoRewardReceived -= onVideoRewarRecieved;
        }

        private void OnAdAvailble(string placementType, bool isAvailble)
        {
            Tracer.Log($"OnAdAvailble. PlacementType: {placementType}, IsAvailble: {isAvailble}", TagType.GUI);

            // Availability changes for other placements are ignored.
            if (placementType == AdsManager.AdPlacements.Boat.ToString())
            {
                UpdateView();
            }
        }

        private void OnRewardAd(VideoRewardReceivedData videoRewardReceivedData)
        {
            // Refreshes only once the preprocessed prizes exist, because the reward mode builds
            // its items from them.
            if (_logic.Data.self.rewardedVideoData != null && _logic.Data.self.rewardedVideoData.currentRewards != null &&
                _logic.Data.self.rewardedVideoData.currentRewards.preprocessedPrizes != null)
            {
                UpdateView();
            }
        }

        private void OnAdClosed()
        {
            // Re-enables the button that OnPlay disabled while the ad was showing.
            _buttonPlay.interactable = true;
            UpdateView();
        }

        public void UpdateView()
        {
            var shouldTakeReward = _logic.Queries.IsFyberBoatRewardReadyToClaim();
            var isAdAvailble = AdsManager.Instance.IsAdAvailable(AdsManager.AdPlacements.Boat);

            if (shouldTakeReward)
            {
                SetModeReciveReward();
                return;
            }
            else if (_logic.Data.self.rewardedVideoData == null || _logic.Data.self.rewardedVideoData.currentAdContentId == null)
            {
                if (isAdAvailble)
                {
                    var adContentOption = AdsManager.Instance.GetAvailablePlacements(AdsManager.AdPlacements.Boat).First();
                    // Resetting to None makes the next call do the full not-available setup
                    // (throbber on, text off) with no retry while preprocessing runs.
                    _mode = Mode.None;
                    SetModeNotAvaliable();
                    // Cancels a pending retry so it cannot override the watch mode once
                    // preprocessing finishes.
                    StopAllCoroutines();
                    AdsManager.Instance.TryPreprocessRewards(adContentOption.id, () =>
                    {
                        // Unity's overloaded null check: the dialog may have been destroyed before
                        // preprocessing completed.
                        if (this == null)
                        {
                            return;
                        }
                        SetModeWatch(adContentOption);
                    });
                    return;
                }
            }
            else
            {
                // Content is in progress but the reward is not claimable yet.
                SetModeNotAvaliable(true);
                return;
            }
            // Reached when there is no current content and no ad is available.
            SetModeNotAvaliable(true);
        }

        private void SetModeNotAvaliable(bool tryUpdateAfterDelay = false)
        {
            Tracer.Log($"SetModeNotAvaliable. Prev mode: {_mode}", TagType.GUI);

            // On a repeat call the throbber gives way to the message, and no further retry is
            // scheduled. So the first entry schedules one retry after two seconds, and if that
            // retry lands here again the text stays up.
            if (_mode == Mode.NotAvailable)
            {
                _notAvailableThrobber.SetActive(false);
                _notAvailableText.gameObject.SetActive(true);
                
                return;
            }

            _mode = Mode.NotAvailable;

            _timeSpendText.gameObject.SetActive(false);
            _notAvailableText.gameObject.SetActive(false);
            _notAvailableThrobber.SetActive(true);

            _group.SetActive(go => go == _notAvailableBlock);

            if (tryUpdateAfterDelay)
            {
                StartCoroutine(NotAvailableUpdate());
            }
        }

        private void SetModeReciveReward()
        {
            Tracer.Log($"SetModeReciveReward. Prev mode: {_mode}", TagType.GUI);

            // Re-enabled on every call, even without a mode change, since OnTake disables it while
            // claiming.
            _buttonTake.interactable = true;

            if (_mode == Mode.ReceiveReward)
            {
                return;
            }

            _mode = Mode.ReceiveReward;
            _group.SetActive(go => go == _watchedBlock);
            _timeSpendText.gameObject.SetActive(true);

            // Old prize items are removed first so a rebuild does not stack them.
            _rewardsTakenContainer.RemoveAllChildren();

            foreach (var prize in _logic.Data.self.rewardedVideoData.currentRewards.preprocessedPrizes)
            {
                var prizeItem = _prizePrefab.InstantiateInParent<VideoOfferReward>(_rewardsTakenContainer);
                prizeItem.Init(prize, _logic);
            }

            _takeButtonThrobber.SetActive(false);
        }

        IEnumerator NotAvailableUpdate()
        {
            yield return new WaitForSeconds(_notAvailableTimeout);
            UpdateView();
        }

        private void SetModeWatch(AdContentOptionDef adContentOption)
        {
            Tracer.Log($"SetModeWatch. Prev mode: {_mode}", TagType.GUI);

            // Stored before the mode check, so a repeat call with another option still updates the
            // id used for claiming.
            _lastContentId = adContentOption.id;

            if (_mode == Mode.WatchVideo)
            {
                return;
            }

            _mode = Mode.WatchVideo;
            _group.SetActive(go => go == _watchBlock);
            _timeSpendText.gameObject.SetActive(false);


            // Play stays disabled with a throbber while the placement reports no ad.
            var isAvailable = AdsManager.Instance.IsAdAvailable(AdsManager.AdPlacements.Boat);
            _buttonPlay.interactable = isAvailable;
            _playButtonThrobber.SetActive(!isAvailable);
        }

        public void OnPlay()
        {
            // Play is ignored while a reward is waiting to be taken.
            if (_mode == Mode.ReceiveReward)
            {
                return;
            }

            // Stays disabled until OnAdClosed enables it again.
            _buttonPlay.interactable = false;
            AdsManager.Instance.ShowVideoAd(AdsManager.AdPlacements.Boat);
        }

        public void OnTake()
        {
            if (_mode != Mode.ReceiveReward)
            {
                return;
            }

            _buttonTake.interactable = false;
            // The prizes are copied before claiming, so the effects play from this array and not
            // from the logic data the claim callback refreshes.
            var rewardRecord = new PrizeReward[_logic.Data.self.rewardedVideoData.currentRewards.preprocessedPrizes.Length];
            _logic.Data.self.rewardedVideoData.currentRewards.preprocessedPrizes.CopyTo(rewardRecord, 0);
            RecieveVideoReward(rewardRecord);
        }

        private void RecieveVideoReward(PrizeReward[] rewardEffectRecord)
        {
            BlockingOverlay.Hide(_guiManager);

            // The callback's flag decides whether the partly-stored warning alert is shown after
            // the view refresh and effects.
            AdsManager.Instance.ClaimReward(_lastContentId, (showOverheadWarning) =>
            {
                _watchVideoText.text = "video_offer_watch_another_title".Localize();
                UpdateView();
                ClaimRewardEffect(rewardEffectRecord);
                if (showOverheadWarning)
                {
                    _guiManager.ShowAlert("reward_partly_stored_dock_warning"
                        .Localize());
                }
            });
        }

        void ClaimRewardEffect(PrizeReward[] rewardRecord)
        {
            if (rewardRecord == null)
            {
                Tracer.Log($"VideoOffer: videoOfferRewardsRecord is null.", TagType.GUI);
                return;
            }

            foreach (var reward in rewardRecord)
            {
                // This returns rather than skipping, so prizes after one without a choice get no
                // effect.
                if (reward.choice == null)
                {
                    return;
                }

                // A new manager is made for each prize.
                var openChestManager = new OpenChestManager(this);
                if (reward.choice.heroBoostConsumable != null)
                {
                    openChestManager.ShowChestResult(new[]
                    {
                        new OpenChestResult(
                            new CollectHeroBoostConsumableResult(reward.choice.heroBoostConsumable.id, reward.choice.heroBoostConsumable.count))
                    });
                }

                if (reward.choice.chest != null)
                {
                    openChestManager.OpenChest(reward.choice.chest.id);
                }

                if (reward.choice.heroParts != null)
                {
                    var heroPartsId = reward.choice.heroParts.id;

                    // Owned parts for this hero, or 0 when there is no dictionary or no entry.
                    var heroPartsAmount = _logic.Data.self.heroParts != null && _logic.Data.self.heroParts.ContainsKey(heroPartsId) ?
                        _logic.Data.self.heroParts[heroPartsId] : 0;

                    openChestManager.ShowChestResult(new[]
                    {
                        new OpenChestResult(
                            new CollectHeroPartsResult(
                                _logic.Queries.GetFakeAddHeroPartsClientResult(heroPartsId, reward.choice.heroParts.count,
                                    heroPartsAmount < reward.choice.heroParts.count)))
                    });
                }
            }
        }
    }
}
