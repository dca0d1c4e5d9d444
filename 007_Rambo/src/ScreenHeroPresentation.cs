/*
 * Shows a hero presentation screen. Each short Init overload turns boost data, a boost reward or a
 * squad report into fusion count, level, max level, talent slots, rare skill, ability slots and
 * expertise level, then hands them to the full Init. The full Init fills stars, peak stats, skill
 * texts, talent slots and ability tooltips, spawns a 3D preview and adds "go to" links for chests,
 * NPC chain events, offers, missions and club rentals. Every link goes through DoGoTo, which drops
 * CloseCallback and closes the screen before navigating. Closing turns presentation mode off,
 * restores the GUI for either the enemy clan or the player's own clan, and then raises
 * CloseCallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using evtedor;
using Rambo;
using Rambo.Chat;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes;
using Rambo.Gui.Controllers.Heroes.Info;
using Rambo.Gui.Controllers.Inbox;
using Rambo.Gui.Controllers.SubscriptionWindow;
using Rambo.Models;
using static Rambo.Models.ClanInfoManager;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common.Resources;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Resources;

[Resource("Gui/Heroes/ScreenHeroPresentation")]
public class ScreenHeroPresentation : GuiController
{
    /// <summary>
    /// The default header is used for boost previews; squad reports pass the hero report header
    /// instead.
    /// </summary>
    private const string DEFAULT_DETAILS_HEADER_LOCALE_KEY = "presentation_screen_hint_label";
    private const string HERO_REPORT_DETAILS_HEADER_LOCALE_KEY = "presentation_screen_hero_report_label";

    /// <summary>
    /// Raised from OnClose after the GUI has been restored. DoGoTo sets it to null first, so
    /// leaving through a go-to link never raises it.
    /// </summary>
    public event Action CloseCallback;

    /// <summary>
    /// A fresh instance of this prefab is made on each CreateHeroPreviewScene call and destroyed in
    /// DisposeScene.
    /// </summary>
    [SerializeField] private GameObject _previewScenePrefab;
    [SerializeField] private HeroAbilitiesSlotsController _heroAbilitiesSlotsController;
    /// <summary>
    /// Filled in index order by InitTalentsSlots. When there are fewer data items than views, the
    /// first view without data gets a placeholder layout and every view after it is left as it was.
    /// </summary>
    [SerializeField] private SkillSlotItem[] _slotSkillItemViews;
    [SerializeField] private RectTransform _skillsSlotsContainer;
    [SerializeField] private Text _levelDetailsValue;
    [SerializeField] private Text _damageDetailsValue;
    [SerializeField] private Text _healthDetailsValue;
    [SerializeField] private Text _heroBaseTalentDescriptionValue;
    [SerializeField] private Image _heroBaseTalentBackground;
    [SerializeField] private Text _heroAdditionalTalentDescriptionValue;
    [SerializeField] private Image _heroAdditionalTalentInfoBackground;
    [SerializeField] private AnimatedHeroStars _stars;
    [SerializeField] private SpritesMap _spritesMap;
    [SerializeField] private Text _goToLabel;
    [SerializeField] private Text _title;
    [SerializeField] private Text _description;
    [SerializeField] private PresentationScreenGoToElement _goToElementPrefab;
    [SerializeField] private RectTransform _goToElementsContainer;
    [SerializeField] private GameObject _spinner;
    [SerializeField] private Text detailsHeaderText;

    /// <summary>
    /// The preview instance currently on screen, or null before the first preview is created.
    /// </summary>
    private GameObject _scene;
    private HeroDef _heroDef;
    private string _defId;
    /// <summary>
    /// Set by the first full Init; every later Init call returns at once, so the preview and go-to
    /// elements are never created twice.
    /// </summary>
    private bool _inited;
    /// <summary>
    /// Read only in SetupGoToLinks, so it has to be set before that call.
    /// </summary>
    private bool _showOfferLink;
    private IResource<GameObject> _heroResource;

    /// <summary>
    /// With null boost data the hero is shown at fusion 0 and level 0, with expertise from zero
    /// points and no talent slots. A fusion counter of null also falls back to 0.
    /// </summary>
    public void Init(string defId, HeroBoostData boostData = null, bool showOfferLink = true)
    {
        var fusionCounter = 0;
        if (boostData != null)
        {
            if (boostData.fusionCounter.HasValue)
            {
                fusionCounter = boostData.fusionCounter.Value;
            }
        }
        // The fusion counter indexes heroFuses directly, so it must be a valid index. For example,
        // fusion 2 reads heroFuses[2].maxHeroLevel.
        var maxLevel = _logic.Defs.heroFuses[fusionCounter].maxHeroLevel;

        var level = 0;
        if (boostData != null)
        {
            if (boostData.level.HasValue)
            {
                level = boostData.level.Value;
            }
        }
        // Raw expertise points are summed first (see GetPreviewHeroExpertisePoints) and then
        // turned into a level by the heroes query.
        var expertiseLevel = _logic.Queries.Heroes.GetExpertiseLevel(GetPreviewHeroExpertisePoints(boostData));

        // Stays null when there are no skill slots, which makes InitTalentsSlots hide the whole
        // talent container.
        SlotSkillItemData[] slotSkillItems = null;
        if (boostData != null && boostData.skillSlots != null)
        {
            slotSkillItems =
                boostData.skillSlots
                    .Select(SlotSkillItemData.Create)
                    .ToArray();
        }
        
        // Rare skill and ability slots are null here, so the additional talent uses the base
        // skill's extra description and the ability slots are built from the def id and expertise
        // level.
        Init(defId, fusionCounter, level, maxLevel, slotSkillItems, null, null, expertiseLevel, DEFAULT_DETAILS_HEADER_LOCALE_KEY, showOfferLink);
    }

    /// <summary>
    /// Uses the reward's def id and boost data, and keeps the offer link because showOfferLink
    /// defaults to true.
    /// </summary>
    public void Init(HeroBoostRewardDef heroBoostRewardDef)
    {
        Init(heroBoostRewardDef.defId, heroBoostRewardDef.boost);
    }

    /// <summary>
    /// A report without an expertise level passes -1. The report's own talent slots, rare skill and
    /// ability slots are shown, under the hero report header.
    /// </summary>
    public void Init(SquadHeroReportData heroReport)
    {
        var maxLevel = _logic.Defs.heroFuses[heroReport.FusionCounter].maxHeroLevel;
        var expertiseLevel = heroReport.ExpertiseLevel.HasValue ? heroReport.ExpertiseLevel.Value : -1;
        Init(heroReport.DefId, heroReport.FusionCounter, heroReport.Level, maxLevel, heroReport.SkillSlots,
            heroReport.RareSkillId, heroReport.AbilitySlots, expertiseLevel, HERO_REPORT_DETAILS_HEADER_LOCALE_KEY);
    }

    /// <summary>
    /// The steps must stay in this order. _heroDef and _defId are needed by the stat, skill and
    /// go-to setup. InitAbilitySlotClickHandlers reads the slots that the abilities controller
    /// builds in its Init.
    /// </summary>
    public void Init(string defId, int fusionCounter, int level, int maxLevel, SlotSkillItemData[] slotSkillItems, string rareSkillId, Dictionary<int, SlotAbilityItemData> abilitySlots, int expertiseLevel, string detailsHeaderLocaleKey, bool showOfferLink = true)
    {
        if (_inited)
        {
            return;
        }

        _showOfferLink = showOfferLink;
            
        _inited = true;
    
        _defId = defId;
        _heroDef = _logic.Defs.heroes[defId];
    
        _stars.Init(fusionCounter, TextAnchor.MiddleCenter);
    
        // The level is stored zero-based and shown one-based: level 4 with a max of 30 displays
        // "5/30".
        _levelDetailsValue.text = string.Format("{0}/{1}", level + 1, maxLevel);

        if (abilitySlots != null)
        {
            // Report slots are shown as given; otherwise the controller works out slots from the
            // hero def and expertise level.
            _heroAbilitiesSlotsController.Init(abilitySlots, _logic);
        }
        else
        {
            _heroAbilitiesSlotsController.Init(_defId, expertiseLevel, _logic);
        }
      
        _title.text = _heroDef.name.Localize().ToUpperInvariant();
    
        InitBaseStats(_heroDef);
        InitHeroSkills(_heroDef, rareSkillId);
        InitTalentsSlots(slotSkillItems);

        InitAbilitySlotClickHandlers();
    
        // Besides the preview, this closes every other open window except presentation screens.
        CreateHeroPreviewScene();
    
        SetupGoToLinks();
        
        // When the def has no presentation text, the description object keeps whatever active
        // state the prefab gave it.
        if (_heroDef.presentationDescText != null)
        {
            _description.gameObject.SetActive(true);
            _description.text = _heroDef.presentationDescText.Localize();
        }
    
        detailsHeaderText.text = detailsHeaderLocaleKey.Localize();
    }

    /// <summary>
    /// Adds three things: the boost's own expertise points, the expertisePoints of each fuse level
    /// with an index below the fusion counter, and skillLevelPoints[level] for each skill slot. For
    /// example, fusion 2, base 10, fuse points 5 and 7, and slot levels 0 and -1 with
    /// skillLevelPoints[0] = 3 give 10 + 5 + 7 + 3 = 25.
    /// </summary>
    private int GetPreviewHeroExpertisePoints(HeroBoostData boostData)
    {
        var fuseLevelDefs = _logic.Defs.heroFuses;
        if (boostData == null)
        {
            return 0;
        }

        var fusionCounter = boostData.fusionCounter.GetValueOrDefault(0);
        var expertisePoints = boostData.expertisePoints.GetValueOrDefault(0);
        for (var i = 0; i < fusionCounter; i++)
        {
            var heroFuseLevelDef = fuseLevelDefs[i];
            expertisePoints += heroFuseLevelDef.expertisePoints;
        }

        if (boostData.skillSlots == null || boostData.skillSlots.Length <= 0)
        {
            return expertisePoints;
        }

        var skillSlot = boostData.skillSlots;
        var skillLevelPoints = _logic.Defs.expertiseSettings.skillLevelPoints;
        for (var i = 0; i < skillSlot.Length; i++)
        {
            var s = skillSlot[i];
            var level = s.level;
            // A level of -1 adds nothing and would not be a valid index into skillLevelPoints.
            if (level == -1)
            {
                continue;
            }
            expertisePoints += skillLevelPoints[level];
        }
		
        return expertisePoints;
    }

    /// <summary>
    /// A chest counts as a source only if its limited-availability rule passes against the
    /// activities model and it is neither free nor a tutorial chest. Missing free or tutorial flags
    /// are read as false.
    /// </summary>
    private bool CheckIfChestAvailable(ChestDef def)
    {
        if (!def.limited.IsAvailable(_dataCenter.ActivitiesModel))
        {
            return false;
        }
		
        if (def.free.GetValueOrDefault() || def.tutorial.GetValueOrDefault())
        {
            return false;
        }

        return true;
    }

    #region GoToLinks

    /// <summary>
    /// Elements are added to the container in the order of these calls. Each setup turns on
    /// _goToLabel only when it actually adds an element.
    /// </summary>
    private void SetupGoToLinks()
    {
        SetupGoToChest();
        SetupGoToNpcChain();
        if (_showOfferLink)
        {
            SetupGoToOffer();
        }
        SetupGoToMission();
        SetupGoToRentSource();
    }

    #region GoToChest

    private void SetupGoToChest()
    {
        TrySetupGoToCommonChest();
    }
    
    /// <summary>
    /// Scans every reward entry of every chest for a hero or hero part of this hero. Among matching
    /// chests that are available and have a "real" buy cost, it keeps the one with the highest such
    /// cost; on a tie the first one found stays. For example, matching chests costing 100 and 250
    /// link to the 250 one.
    /// </summary>
    private bool TrySetupGoToCommonChest()
    {
        KeyValuePair<KeyValuePair<string, ChestDef>, int>? chestAndRealCost = null;
        var chestDefs = _logic.Defs.chests;
        foreach (var chestDef in chestDefs)
        {
            var rewardCategories = chestDef.Value.rewardCategories;
            foreach (var rewardCategory in rewardCategories)
            {
                foreach (var entry in rewardCategory.Value)
                {
                    // && binds tighter than ||, so either a matching hero reward or a matching
                    // hero part reward qualifies the entry.
                    if (entry.reward.hero != null && entry.reward.hero.defId == _defId ||
                    entry.reward.heroPart != null && entry.reward.heroPart.defId == _defId)
                    {
                        if (chestDef.Value.buyCost.ContainsKey("real") && CheckIfChestAvailable(chestDef.Value))
                        {
                            if (!chestAndRealCost.HasValue || chestAndRealCost.Value.Value < chestDef.Value.buyCost["real"])
                            {
                                chestAndRealCost = new KeyValuePair<KeyValuePair<string, ChestDef>, int>(
                                    new KeyValuePair<string, ChestDef>(chestDef.Key, chestDef.Value), chestDef.Value.buyCost["real"]);
                            }
                        }
                    }
                }
            }
        }

        if (!chestAndRealCost.HasValue)
        {
            return false;
        }

        // Opens the premium market on the chosen chest's key. It runs only through DoGoTo, after
        // this screen has closed.
        Action act = () =>
        {
            var screenPlayerMarket = _guiManager.ShowScreen<ScreenPlayerMarket>(true);
            screenPlayerMarket.Init(MarketType.Premium, chestAndRealCost.Value.Key.Key);
        };
        ShowGoToChest(chestAndRealCost.Value.Key.Value.name, chestAndRealCost.Value.Key.Value.icon, act);
        return true;
    }

    /// <summary>
    /// The click action is wrapped in DoGoTo, so the screen closes before the market opens.
    /// </summary>
    private void ShowGoToChest(string chestName, string chestIconName, Action clickAction)
    {
        _goToLabel.gameObject.SetActive(true);
        var instance = _goToElementPrefab.gameObject.InstantiateInParent<PresentationScreenGoToElement>(_goToElementsContainer);
        instance.Init(chestName, chestIconName, () => { DoGoTo(clickAction); });
    }
    
    #endregion

    #region GoToMission
    
    /// <summary>
    /// Looks for the first mission that is unfinished, has a current stage and has a reputation
    /// type, and whose current quest rewards a part of this hero. Full hero rewards are not matched
    /// here.
    /// </summary>
    private void SetupGoToMission()
    {
        if (_logic.Data.self.missions == null)
        {
            return;
        }
        
        MissionsData missionsData = _logic.Data.self.missions;
        string questId = null;
        string missionId = null;
        foreach (var mission in missionsData.currentMissions)
        {
            if (mission.Value.finished || mission.Value.currentStageIndex == -1 ||
                string.IsNullOrEmpty(mission.Value.currentStageReputationType))
            {
                continue;
            }

            // Quest states are indexed first by the current stage index and then by the stage's
            // reputation type.
            MissionQuestState questState = mission.Value.questStates[mission.Value.currentStageIndex][mission.Value.currentStageReputationType];
            if (questState.reward.heroPart != null && questState.reward.heroPart.defId == _defId)
            {
                questId = questState.defId;
                missionId = mission.Value.defId;
                break;
            }
        }
            
        if (string.IsNullOrEmpty(questId))
        {
            return;
        }
        
        _goToLabel.gameObject.SetActive(true);
        var instance = _goToElementPrefab.gameObject.InstantiateInParent<PresentationScreenGoToElement>(_goToElementsContainer);
        MissionDef missionDef = _logic.Defs.missions[missionId];
        // On click, the main screen's tasks panel is opened if it is closed, and then the tooltip
        // for the found quest is shown.
        instance.Init(missionDef.name, _spritesMap["quest_icon"], () =>
        {
            Action act = () =>
            {
                ScreenMain main = _guiManager.TryGet<ScreenMain>();
                if (!main.IsTasksPanelOpen ())
                {
                    main.OnTasksButtonClick();
                }
                
                main.TryShowMissionTooltipByQuestId(questId);
            };
            DoGoTo(act);
        });
    }
    
    #endregion

    #region GoToOffer

    /// <summary>
    /// Links to the first current offer, tier by tier, whose hero rewards include this hero. The
    /// offer's type and its tier and slot are captured for the click handler.
    /// </summary>
    private void SetupGoToOffer()
    {
        if (_logic.Data.self.offers == null || _logic.Data.self.offers.current == null)
        {
            return;
        }
        KeyValuePair<string, string>? targetOfferTierSlot = null;
        DispatchingDictionary<string, DispatchingDictionary<string, OfferData, OfferData>, DispatchingDictionary<string, OfferData, OfferData>> offersDictionary = _logic.Data.self.offers.current;
        // This default is never used when no offer matches, because the method returns first.
        string type = "local";
        foreach (var tierAndOffers in offersDictionary)
        {
            if (tierAndOffers.Value == null)
            {
                continue;
            }
            
            foreach (var offer in tierAndOffers.Value)
            {
                if (offer.Value != null && offer.Value.rewards != null && offer.Value.rewards.heroes != null && offer.Value.rewards.heroes.Any(z => z.id == _defId))
                {
                    type = offer.Value.type;
                    targetOfferTierSlot = new KeyValuePair<string, string>(offer.Value.tier, offer.Value.offerSlot);
                    break;
                }
            }

            // The inner break leaves only the offers loop; this break stops the scan over tiers as
            // well.
            if (targetOfferTierSlot.HasValue)
            {
                break;
            }

        }

        if (!targetOfferTierSlot.HasValue)
        {
            return;
        }

        _goToLabel.gameObject.SetActive(true);
        var instance = _goToElementPrefab.gameObject.InstantiateInParent<PresentationScreenGoToElement>(_goToElementsContainer);
        instance.Init("presentation_screen_goto_offer_label", _spritesMap["sale_icon"], () =>
        {
            Action act = () =>
            {
                OfferDialog dialog = _guiManager.ShowDialog<OfferDialog>();
                // A "global" offer opens the global dialog; any other type opens the local dialog
                // for the captured tier and slot.
                if (type == "global")
                {
                    dialog.InitGlobal();
                }
                else
                {
                    dialog.InitLocal(targetOfferTierSlot.Value.Key, targetOfferTierSlot.Value.Value);
                }
            };
            DoGoTo(act);
        });
    }
    
    #endregion

    #region NpcChain

    /// <summary>
    /// Resolves a three-step chain. First it finds a reward def that grants this hero (by def id)
    /// or its parts (by key). Then it finds a reward table holding that reward id. Finally it finds
    /// an event whose difficulty uses that table. The link appears only when an inbox message
    /// exists for that event.
    /// </summary>
    private void SetupGoToNpcChain()
    {
        var npcChainsDefs = _logic.Defs.npcChains.rewards;
        string rewardDefId = null;
        foreach (var rewards in npcChainsDefs)
        {
            if (rewards.Value.heroes != null)
            {
                foreach (var boostLevel in rewards.Value.heroes)
                {
                    if (boostLevel.defId == _defId)
                    {
                        rewardDefId = rewards.Key;
                        break;
                    }
                }
            }

            // Hero parts are checked only when no full-hero reward in the same entry matched.
            if (rewards.Value.heroParts != null && rewardDefId == null)
            {
                foreach (var heroPart in rewards.Value.heroParts)
                {
                    if (heroPart.Key == _defId)
                    {
                        rewardDefId = rewards.Key;
                        break;
                    }
                }
            }
            
            if (rewardDefId != null)
            {
                break;
            }
        }

        if (rewardDefId == null)
        {
            return;
        }

        var rewardTables = _logic.Defs.npcChains.rewardTables;
        // When no table holds the reward id, the result is the default pair and its null key is
        // passed on.
        var npcChainRewardTable = rewardTables.FirstOrDefault(z => z.Value.ContainsValue(rewardDefId));
        var chainId = TryFindFirstNpcChainWithTargetRewardTableId(npcChainRewardTable.Key);

        if (chainId == null ||
            _logic.Data.self.inboxMessages.All(z => z.Value.typeValueId != chainId))
        {
            return;
        }

        _goToLabel.gameObject.SetActive(true);
        var instance = _goToElementPrefab.gameObject.InstantiateInParent<PresentationScreenGoToElement>(_goToElementsContainer);
        instance.Init("presentation_screen_goto_event_label", _spritesMap["npcchain_icon"], () =>
        {
            // The inbox is checked again at click time, since messages can change after setup; if
            // the message is gone, the click does nothing.
            if (_logic.Data.self.inboxMessages == null ||
                _logic.Data.self.inboxMessages.All(z => z.Value.typeValueId != chainId))
            {
                return;
            }
            KeyValuePair<string, InboxMessage> inboxItem = _logic.Data.self.inboxMessages.FirstOrDefault(z => z.Value.typeValueId == chainId);
            if (inboxItem.Key != null && inboxItem.Value != null)
            {
                Action act = () =>
                {
                    _guiManager.ShowDialog<InboxWindow>().Init(inboxItem.Value.id);
                };
                DoGoTo(act);
            }
            else
            {
                // If no usable inbox entry is found, the screen is closed without navigating
                // anywhere.
                Close();
            }
        });
    }
    
    #endregion
    #region RentSource

    /// <summary>
    /// Only rentable heroes get rent links. Each available hero-rent feature with a tier that
    /// offers this hero can add its own subscription link.
    /// </summary>
    private void SetupGoToRentSource()
    {
        if (_heroDef.rentable == null)
        {
            return;
        }

        string[] clubFeaturesWithHeroRentType = _logic.Queries.GetAllAvailableFeaturesWithType(ReservedDefId.HeroRentFeatureType);
        foreach (string featureId in clubFeaturesWithHeroRentType)
        {
            int? tierId = _logic.Queries.GetLowestTierWithRentableHero(featureId, _defId);
            if (tierId.HasValue)
            {
                SetupGoToFeature(featureId, tierId.Value);
            }
        }
    }

    private void SetupGoToFeature(string featureId, int featureTier)
    {
        SetupGoToSubscriptionWithFeature(featureId, featureTier);
    }

    private void SetupGoToSubscriptionWithFeature(string featureId, int featureTier)
    {
        // The subscription id also serves as the key for the link's sprite in the sprites map.
        string subscriptionId = ReservedDefId.NarcosClubSubscription;
        if (!_dataCenter.Queries.IsSubscriptionAvailable(subscriptionId))
        {
            return;
        }

        // No link is added when no subscription tier carries this feature at the required tier.
        // Otherwise the found tier is preselected when the window opens.
        int? subscriptionTier = _dataCenter.SubscriptionModel.FindNearestTierWithFeature(subscriptionId, featureId, featureTier);
        if (!subscriptionTier.HasValue)
        {
            return;
        }
        
        _goToLabel.gameObject.SetActive(true);
        var instance = _goToElementPrefab.gameObject.InstantiateInParent<PresentationScreenGoToElement>(_goToElementsContainer);
        instance.Init("presentation_screen_goto_subscription", _spritesMap[subscriptionId], () =>
        {
            Action act = () =>
            {
                SubscriptionWindowView subscriptionWindow = _guiManager.TryGetOrCreate<SubscriptionWindowView>(DisplayMode.DialogAddFront);
                subscriptionWindow.ViewModel.SelectTier(subscriptionTier.Value);
            };
            DoGoTo(act);
        });
    }

    #endregion

    /// <summary>
    /// CloseCallback is cleared before Close so that whoever opened the screen is not notified when
    /// the player leaves through a link. Outside a location state, the action is handed to
    /// ReturnHome rather than run directly.
    /// </summary>
    private void DoGoTo(Action goToAction)
    {
        this.CloseCallback = null;
        this.Close();
        if (!GameStateTools.IsLocation(GameStateManager.GameState))
        {
            GameStateManager.ReturnHome(goToAction);
        }
        else
        {
            goToAction.Invoke();
        }
    }

    /// <summary>
    /// Returns the key of the first event, in enumeration order, with any stage difficulty that
    /// names the table as point milestones, streak milestones or top rewards; returns null if none
    /// does.
    /// </summary>
    private string TryFindFirstNpcChainWithTargetRewardTableId(string rewardTableId)
    {
        var npcChainEvents = _logic.Defs.npcChains.events;
        foreach (var npcChainEvent in npcChainEvents)
        {
            foreach (var stage in npcChainEvent.Value.stages)
            {
                foreach (var difficulty in stage.difficulties)
                {
                    if (difficulty.Value.pointMilestones == rewardTableId || difficulty.Value.streakMilestones == rewardTableId || difficulty.Value.topRewards == rewardTableId)
                    {
                        return npcChainEvent.Key;
                    }
                }
            }
        }
        return null;
    }

    #endregion
    
    /// <summary>
    /// Turns on each slot's tooltip and fills the tooltip with that slot's state, type and item
    /// when it is created.
    /// </summary>
    private void InitAbilitySlotClickHandlers()
    {
        var slots = _heroAbilitiesSlotsController.GetSlots();
        for (var i = 0; i < slots.Count; i++)
        {
            var slot = slots[i];

            var tooltipListener = slot.GetComponent<ButtonHelpTooltip>();
            tooltipListener.enabled = true;

            // A per-iteration copy is needed because the for-loop variable is shared by all
            // closures; without it, every tooltip would see the final value of i.
            var slotIndex = i;
            tooltipListener.OnTooltipCreated += (t) =>
            {
                var expertiseTooltip = t as ExpertiseSlotTooltip;
                expertiseTooltip.Init(_logic, slotIndex, slot.State, slot.SlotType, slot.SlotItem, null);
            };
        }
    }
    
    /// <summary>
    /// Any earlier preview is disposed first. The new one is placed 2000 units below the origin,
    /// and presentation mode is turned on for as long as the screen is open.
    /// </summary>
    private void CreateHeroPreviewScene()
    {
        if (_scene != null)
        {
            DisposeScene();
        }

        _scene = Instantiate(_previewScenePrefab);
        _guiManager.SetPresentationMode(true);
        _scene.transform.position = new Vector3(0f, -2000f, 0f);
        
        var previewRenderer = _scene.GetComponent<PreviewRenderer>();
        
        // The spinner's SetActive is passed in as a loading callback. When loading finishes, the
        // spinner is hidden only if the renderer reports it is loaded, and then the model is
        // shown.
        previewRenderer.Init(_heroDef.prefabId, this.RectTransform(), new Vector3(19, 127, 352), true, _spinner.SetActive,
            _ =>
        {
            _spinner.SetActive(!previewRenderer.IsLoaded);
            previewRenderer.Show(true);
        });

        _guiManager.CloseAllExcept(new List<Type>{ typeof(ScreenHeroPresentation) }, false, DisplayMode.All);
    }

    /// <summary>
    /// Stats are computed at the last boost, fusion and expertise level (last index of each def
    /// array), so the screen shows the hero's peak values rather than any current values. The def
    /// parameter is not read; _heroDef and _defId are used instead.
    /// </summary>
    private void InitBaseStats(HeroDef def)
    {
        var maxFusionLevel = _logic.Defs.heroFuses.Length - 1;
        var maxBoostLevel = _logic.Defs.heroBoostLevels.Length - 1;
        var maxExpertiseLevel = _logic.Defs.heroExpertiseLevels.Length - 1;
        var maxHeroStats = _logic.Queries.CalculateHeroStats(
            _defId,
            maxBoostLevel,
            maxFusionLevel,
            maxExpertiseLevel);
        
        var damagePerSecond = DefTools.CalculateDPS(_heroDef, maxHeroStats.damage);
        var health = maxHeroStats.health;
        _damageDetailsValue.text = Formatter.SplitNumber(damagePerSecond);
        _healthDetailsValue.text = Formatter.SplitNumber(health);
    }

    private void InitHeroSkills(HeroDef def, string rareSkillId)
    {
        // The skill level used for descriptions is the last fuse index, so skills are described at
        // their highest fuse level.
        var maxSkillLevel = _logic.Defs.heroFuses.Length - 1;
        var baseSkillDef = _logic.Defs.heroSkills[def.skillId];
        var spriteName = _spritesMap[baseSkillDef.type];
        _heroBaseTalentBackground.sprite = spriteName;
        _heroBaseTalentDescriptionValue.text = (string)HeroSkillsExtension.GetSkillDescription(def.skillId, maxSkillLevel, false, _logic);
        // Without a rare skill, the additional talent box reuses the base skill's sprite and its
        // additional description; with one, it shows the rare skill's own type sprite and its
        // description.
        if (rareSkillId == null)
        {
            _heroAdditionalTalentInfoBackground.sprite = spriteName;
            _heroAdditionalTalentDescriptionValue.text = HeroSkillsExtension.GetAdditionalSkillDescription(def.skillId, _logic);
        }
        else
        {
            _heroAdditionalTalentInfoBackground.sprite = _spritesMap[_logic.Defs.heroSkills[rareSkillId].type];
            _heroAdditionalTalentDescriptionValue.text = (string)HeroSkillsExtension.GetSkillDescription(rareSkillId, maxSkillLevel, false, _logic);
        }
    }

    /// <summary>
    /// Null or empty data hides the whole talent container. Otherwise views are filled with each
    /// skill's description, level, max level and type.
    /// </summary>
    private void InitTalentsSlots(SlotSkillItemData[] slotSkillItems)
    {
        if (slotSkillItems == null || slotSkillItems.Length == 0)
        {
            _skillsSlotsContainer.gameObject.SetActive(false);
            return;
        }

        for (var i = 0; i < _slotSkillItemViews.Length; i++)
        {
            if (slotSkillItems.Length <= i)
            {
                // The placeholder level is the index of the first fuse level that unlocks i + 1
                // skill slots, or the fuse count if none does. For example, with skillSlots of 1,
                // 2, 3 and i = 2, it finds skillSlots == 3 at index 2, so the level is 2.
                HeroFuseLevelDef[] fuseLevels = _logic.Defs.heroFuses;
                var skillLevel = 0;
                foreach (var fuseLevelDef in fuseLevels)
                {
                    if (fuseLevelDef.skillSlots == i + 1)
                    {
                        break;
                    }
                    skillLevel++;
                }
                _slotSkillItemViews[i].SetLayout(string.Empty, -1, -1, String.Empty, skillLevel);
                // Returning here leaves every view after the first placeholder untouched.
                return;
            }

            var item = slotSkillItems[i];

            var skillDef = _logic.Defs.heroSkills[item.SkillId];
            LocalizedString desc = HeroSkillsExtension.GetSkillDescription(item.SkillId, item.Level, true, _logic);
            _slotSkillItemViews[i].SetLayout(
                (string)desc,
                item.Level,
                _logic.Queries.GeHeroSkillMaxLevel(item.SkillId),
                skillDef.type);
        }
    }

    /// <summary>
    /// Also safe to call when no preview was ever created: the resource check and the scene check
    /// each handle null.
    /// </summary>
    private void DisposeScene()
    {
        if (_heroResource != null)
        {
            _heroResource.Dispose();
        }
        _heroResource = null;
        if (_scene == null)
        {
            return;
        }

        Destroy(_scene);
    }

    /// <summary>
    /// The preview is torn down before base disposal runs.
    /// </summary>
    protected override void OnDispose()
    {
        DisposeScene();
        base.OnDispose();
    }

    #region GuiWindowBase
    
    public override bool IsCanvasRequired() { return true; }

    /// <summary>
    /// Closes the screen and returns true, so the back press goes no further.
    /// </summary>
    public override bool OnAndroidBackButton()
    {
        Close();
        return true;
    }

    protected override void OnClose()
    {
        _guiManager.SetPresentationMode(false);
        
        // In the carrier preview state, enemy clan info is fetched for the current war and the GUI
        // is rebuilt in the callback once it arrives; otherwise the player's own clan GUI is
        // rebuilt at once.
        if (GameStateTools.IsCarrier(GameStateManager.GameState) &&
            GameStateTools.IsPreview(GameStateManager.GameState))
        {
            _dataCenter.ClanManager.GetClanInfo(_logic.Clan.war.enemyClanId,
                false,
                info =>
                {
                    _guiManager.ShowGui(_dataCenter, info.clanData);
                });
        }
        else
        {
            _guiManager.ShowGui(_dataCenter, _logic.Clan);
        }

        // In the carrier preview path, this runs before the fetched GUI is shown.
        if (CloseCallback != null)
        {
            CloseCallback();
        }
        
        base.OnClose();
    }
    #endregion

}
