/*
 * Shows the details of one hero in a dialog. A grid holds its fusion, level, attack, health, speed
 * or squad position, range and recommendation, and the dialog also has a 3D preview, skill texts,
 * skill slots, expertise abilities, a label and a lock icon, with buttons to place, upgrade or
 * page through heroes. It opens either for a hero instance by id, own or another player's, or for
 * a hero def with optional boost data, in which case _heroId stays -1. Both paths fill
 * _generalData and then call InitWithGeneralData, which rebuilds the sections from it. For an own
 * hero it subscribes to the hero's map, expertise and label events so the view refreshes itself.
 * It hands off to the boost, ability selection, workshop and placement flows.
 */
using Elravan.Auth;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Resources;
using Elravan.Server;
using Elravan.SharedLogic;
using Elravan.Social;
using Elravan.Utils;
using Rambo;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Gui;
using Rambo.Gui.Data;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes;
using Rambo.Gui.Controllers.Heroes.Info;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Tooltips;
using Rambo.HeroAbilities;
using Rambo.Models;
using Rambo.Perks;
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using Rambo.Tutorial;
using evtedor.modules.perks;
using lanvetor.rambo.clanData;
using lanvetor.rambo.client.queries;
using lanvetor.rambo;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using lanvetor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/InfoHeroDialog")]
    public class InfoHeroDialog : GuiController, IScrollLockable
    {
        /// <summary>
        /// Serialized group of the widgets for the main skill panel; its background images are all
        /// tinted with the colour of the hero's skill type.
        /// </summary>
        [Serializable] private class Skill
        {
            [SerializeField] public Image[] BackgroundImages;
            [SerializeField] public Text DescriptionText;
            [SerializeField] public Text StackableText;
        }
        
        /// <summary>
        /// Adds a container for the rare skill panel, which is hidden unless the displayed hero
        /// instance has a rare skill id.
        /// </summary>
        [Serializable] private class RareSkill : Skill
        {
            [SerializeField] public GameObject Container;
        }

        /// <summary>
        /// Def id, level, fusion count and expertise points of the hero being shown. Both Init
        /// paths fill it, and every stat, preview and slot section reads it, so a def-only hero
        /// with no instance can be rendered by the same code.
        /// </summary>
        private struct HeroGeneralData
        {
            public string defId;
            public int level;
            /// <summary>
            /// Also used as an index into the fuse defs, so it must be below their length.
            /// </summary>
            public int fusion;
            public int expertisePoints;
        }

        [SerializeField] private Vector3 _previewItemRotation;
        [SerializeField] private LayoutGroup _contentLayout;
        [SerializeField] private GridLayoutGroup _grid;
        [SerializeField] private GameObject _statsItemPrefab;
        [SerializeField] private GameObject _fusionItemPrefab;
        [SerializeField] private Text _title;
        [SerializeField] private Image _icon;
        [SerializeField] private Skill _skill;
        [SerializeField] private RareSkill _rareSkill;
        [SerializeField] private GameObject _prevButton;
        [SerializeField] private GameObject _nextButton;
        [SerializeField] private GameObject _previewRendererPrefab;
        [SerializeField] private RectTransform _imageRect;
        [SerializeField] private Button _levelButton;
        [SerializeField] private Button _placeButton;
        [SerializeField] private GameObject _spinner;
        [SerializeField] private ColorsMap _colorsMap;
        [SerializeField] private SpritesMap _spritesMap;
        [SerializeField] private HeroExpertiseController _expertiseController;
        [SerializeField] private HeroAbilitiesSlotsController _abilitiesController;
        [SerializeField] private HeroAbilityBonusesController _bonusesController;
        [SerializeField] private Image _lockIcon;
        [SerializeField] private ScrollRect _scrollRect;
        [SerializeField] private Transform _slotsParent;
        [SerializeField] private TooltipButton _filterLabelTooltipButton;
        [Header("Filter")]
        [SerializeField] private Image _filterLabel;
        [SerializeField] private GameObject _filterLabelParent;
        [SerializeField] private GameObject _noFilterLabelParent;
        /// <summary>
        /// Length of a camera move, in seconds.
        /// </summary>
        private const float _cameraMoveDuration = 0.12f;

        /// <summary>
        /// Created without a parent by InitializePreview, so it does not go away with the dialog;
        /// DestroyPreview removes it on close, on dispose and before each new hero.
        /// </summary>
        private PreviewRenderer _previewRenderer;

        /// <summary>
        /// -1 means no hero instance: the dialog was opened from a def, IsOwnHero is false and
        /// every hero-specific section (rare skill, abilities, expertise level) is skipped.
        /// </summary>
        private int _heroId = -1;
        private bool _isLocaltedOnMap;
        private bool _isOwnHero;

        private IEnumerable<Hero> _heroes;

        /// <summary>
        /// Where the own hero is currently deployed; it picks which perks apply to the attack and
        /// health bonuses. It is only fetched for an own hero and stays null otherwise.
        /// </summary>
        private HeroActionData _heroActionData;

        /// <summary>
        /// Hero ids in comparer order for the prev/next buttons; created only when those buttons
        /// are requested and more than one hero exists.
        /// </summary>
        private List<int> _sortedHeroes;

        private List<UpgradeableSkillSlotView> _skillSlots = new List<UpgradeableSkillSlotView>();
        
        /// <summary>
        /// Passed into the placement data so that the hero being placed takes over from this one.
        /// </summary>
        private int? _replacingHeroId;

        private HeroGeneralData _generalData;

        /// <summary>
        /// Kept so that the label sprite's resource can be disposed with the dialog.
        /// </summary>
        private IResource<Sprite> _labelResourceToken;
        
        private const int additionalYPos = 1000;

        /// <summary>
        /// True only when a real hero id is set and the dialog was opened as the player's own hero,
        /// so a def-only view never counts as owned.
        /// </summary>
        private bool IsOwnHero
        {
            get
            {
                return _heroId != -1 && _isOwnHero;
            }
        }

        /// <summary>
        /// Needs a valid own hero id; callers check IsOwnHero before using it, or only reach it
        /// from buttons that are shown for own heroes.
        /// </summary>
        public HeroModel OwnHeroModel
        {
            get
            {
                return _dataCenter.HeroesModel.GetOwnHero(_heroId);
            }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            
            // The filter tooltip builds its view model on demand, so it always shows the labels of
            // whichever hero is current at that moment.
            _filterLabelTooltipButton.Setup<FilterLabelTooltip>(CreateFilterLabelTooltipViewModel);
        }
        
        private FilterLabelsViewModel CreateFilterLabelTooltipViewModel()
        {
            var viewModel = ViewModel.CreateChildViewModel<FilterLabelsViewModel>();
            viewModel.Init(_heroId);

            return viewModel;
        }

        private Hero hero
        {
            // For an own hero the live entry in the player's hero dictionary is used; otherwise
            // the first entry of the supplied list with a matching id, or null when none matches or
            // no list was supplied (a hero opened from its def alone).
            get { return IsOwnHero ? _logic.Data.self.heroes[_heroId] : _heroes?.FirstOrDefault(h => h.heroId == _heroId); }
        }

        /// <summary>
        /// Entry point for a hero instance. The fields must be set before the scroll buttons (which
        /// read _heroes) and SetHero (which reads hero) run. The TopChanged handler added here is
        /// removed in OnDispose.
        /// </summary>
        public void Init(int heroId, IEnumerable<Hero> heroes, bool isOwnHero = true, bool showNextPrevButtons = false, int? replacingHeroId = null, bool scrollToAbilities = false)
        {
            _isOwnHero = isOwnHero;
            _heroes = heroes;
            _replacingHeroId = replacingHeroId;
            _guiManager.TopChanged += OnTopChanged;
            InitializeScrollButtons(showNextPrevButtons);
            SetHero(heroId);
            if (isOwnHero)
            {
                // Only for own heroes, and only when no tutorial is running or queued; see
                // TryStartLockHeroTutor.
                TryStartLockHeroTutor();
            }
            if (scrollToAbilities)
            {
                ScrollToAbilities();
            }
        }

        /// <summary>
        /// Starts the lock-hero tutorial only when the player has neither a current tutorial stage
        /// nor a queued one, so it never interrupts another tutorial.
        /// </summary>
        private void TryStartLockHeroTutor()
        {
            if (_logic.Data.self.tutorialStage != null)
            {
                return;
            }
            if (_logic.Data.self.tutorialStageQueue != null)
            {
                return;
            }
            _logic.Commands.StartLockHeroTutorial();
        }

        /// <summary>
        /// Entry point for a hero known only by def, for example one offered as a reward. _heroId
        /// keeps its -1 default, so the view is read-only and paging is off. A null boost, or any
        /// null field in it, counts as zero: level 0, fusion 0, no expertise points.
        /// </summary>
        public void Init(string defId, HeroBoostData boost)
        {
            _prevButton.SetActive(false);
            _nextButton.SetActive(false);

            _generalData.defId = defId;
            _generalData.level = boost == null ? 0 : (boost.level ?? 0);
            _generalData.fusion = boost == null ? 0 : (boost.fusionCounter ?? 0);
            _generalData.expertisePoints = boost == null ? 0 : (boost.expertisePoints ?? 0);
            
            // False because a def-only hero has no map item; the layout is then rebuilt at once so
            // the grid sizes itself in this frame.
            InitWithGeneralData(false);
            LayoutRebuilder.ForceRebuildLayoutImmediate(_contentLayout.RectTransform());
        }

        /// <summary>
        /// Scrolls the content so that its vertical anchored position is half its height, where the
        /// abilities section sits. The instant variant is used right after the dialog is
        /// re-created; otherwise the move is animated.
        /// </summary>
        public void ScrollToAbilities(bool instant = false)
        {
            if (!instant)
            {
                StartCoroutine(DoScrollToAbilities());                
            }
            else
            {
                _scrollRect.content.anchoredPosition =  new Vector3(_scrollRect.content.anchoredPosition.x, _scrollRect.content.rect.height / 2);
            }
        }

        private IEnumerator DoScrollToAbilities()
        {
            // Waits until the end of the frame so the content's rect height reflects the rebuilt
            // layout before the target position is taken from it.
            yield return new WaitForEndOfFrame();
            var content = _scrollRect.content;
            var scrollAnimationHelper = new MovementAnimation(this);
            // Animates from the current position to half the content height with a duration of 2,
            // writing each step back into anchoredPosition.
            scrollAnimationHelper.MoveAnimated(content.anchoredPosition, new Vector3(content.anchoredPosition.x, content.rect.height / 2), 2f, newPos => content.anchoredPosition = newPos, false);
        }
        
        /// <summary>
        /// Disabling the ScrollRect component freezes scrolling while another element, such as a
        /// dragged item, needs the input.
        /// </summary>
        public void LockScroll(bool value)
        {
            _scrollRect.enabled = !value;
        }

        /// <summary>
        /// Handler that receives the new expertise level. The `this == null` test uses Unity's
        /// destroyed-object equality, so a callback that arrives after the dialog was destroyed
        /// does nothing. A null level also does nothing.
        /// </summary>
        private void OnExpertiseLevelChanged(int? level)
        {
            if (level == null || this == null || hero == null)
            {
                return;
            }

            HeroExpertiseController.ShowHeroExpertiseLevelChangedWarning(level.Value, hero, _guiManager, _logic);
        }

        /// <summary>
        /// Also a handler for the hero's label change event, hence the destroyed-object guard. The
        /// label button shows only for own heroes. A null label swaps in the no-label placeholder;
        /// otherwise the label's icon sprite is loaded asynchronously and applied in
        /// SetHeroLabelSprite.
        /// </summary>
        private void SetHeroLabel(string labelId)
        {
            if (this == null || hero == null)
            {
                return;
            }

            _filterLabelTooltipButton.gameObject.SetActive(IsOwnHero);
            
            if (!IsOwnHero)
            {
                return;
            }
            
            if (labelId == null)
            {
                SetFilterLabelActive(false);
                return;
            }
            
            SetFilterLabelActive(true);
            
            // The label id must exist in the label defs. The token is kept so that OnDispose can
            // release the resource.
            _labelResourceToken = ResourceStorage.Instance.Get<Sprite>(_logic.Defs.heroLabels[labelId].icon);
            _labelResourceToken.GetAsset(SetHeroLabelSprite);
        }

        private void SetHeroLabelSprite(Sprite sprite)
        {
            _filterLabel.sprite = sprite;
            // Resizes the image to the sprite's own pixel size, because label icons can differ in
            // size.
            _filterLabel.SetNativeSize();
        }

        /// <summary>
        /// The two parents are mutually exclusive: exactly one of them is visible.
        /// </summary>
        private void SetFilterLabelActive(bool value)
        {
            _filterLabelParent.SetActive(value);
            _noFilterLabelParent.SetActive(!value);
        }

        /// <summary>
        /// Rebuilds the stats grid from _generalData. Old items are removed, the perk provider and
        /// the hero's current action are found, and then items are created in a fixed order:
        /// fusion, level, attack, health, speed or squad position, range and recommendation. After
        /// that the skill and rare skill panels are filled. Perk and ability bonuses are attached
        /// as increase data to the attack and health items.
        /// </summary>
        private void UpdateHeroMainInfo()
        {
            foreach (Transform child in _grid.transform)
            {
                Destroy(child.gameObject);
            }

            // Unity's Destroy only takes effect at the end of the frame, so the old children are
            // detached now; otherwise they would still be counted by the layout and by
            // GetComponentsInChildren until then.
            _grid.transform.DetachChildren();

            var heroDef = _logic.Defs.heroes[_generalData.defId];

            bool clanHero = false;
            // The hero counts as a clan hero when the clan's hero table has an entry on the
            // current clan map with this hero id whose key is the player's user id. Clan perks
            // then apply instead of the player's own perks.
            if (_logic.Clan != null && _logic.Clan.heroes != null && _logic.Clan.map != null && _logic.Clan.heroes.Any(hero => hero.Value.mapId == _logic.Clan.map.id && hero.Value.heroId == _heroId &&
                hero.Key == _logic.Data.self.userId))
            {
                clanHero = true;
            }

            // Clan perks for a clan hero, the player's perks for an own hero, and the target's
            // perks for someone else's hero.
            IPerksProvider perksProvider;
            if (clanHero)
            {
                perksProvider = _dataCenter.PerkManager.GetClanPerkProvider();
            }
            else if (IsOwnHero)
            {
                perksProvider = _dataCenter.PerkManager.GetSelfPerkProvider();
            }
            else
            {
                perksProvider = _dataCenter.PerkManager.GetTargetPerkProvider();
            }

            if (IsOwnHero)
            {
                _heroActionData = _dataCenter.HeroesModel.GetHeroAction(_heroId);
            }

            _title.text = heroDef.name.Localize().ToUpper();

            // Fusion is shown as a counter out of the number of fuse defs.
            CreateFusionItem("fusion".Localize(), _generalData.fusion, _logic.Defs.heroFuses.Length);

            // The level cap comes from the fuse def at the current fusion index. Levels are stored
            // from zero, so level 4 with a cap of 20 is shown as "5/20".
            int heroMaxLevel = _logic.Defs.heroFuses[_generalData.fusion].maxHeroLevel;
            CreateStatsItem("level".Localize(), _spritesMap.GetSprite("level"),
                            (_generalData.level + 1) + "/" + heroMaxLevel, "tooltip_hero_level".Localize(_generalData.level + 1, heroMaxLevel));

            // For a def-only hero the expertise level is derived from its points. A real hero uses
            // its stored level instead, or -1 when it has none.
            int expertiseLevel = _logic.Queries.Heroes.GetExpertiseLevel(_generalData.expertisePoints);

            if (_heroId != -1)
            {
                expertiseLevel = this.hero.expertiseLevel.HasValue ? this.hero.expertiseLevel.Value : -1;
            }

            ReturnType_calculateHeroStats stats = _logic.Queries.CalculateHeroStats(_generalData.defId, _generalData.level, _generalData.fusion, expertiseLevel);
            
            #region PerkStats
            InfoDetailsIncreaseData healthIncData = null;
            InfoDetailsIncreaseData dmgIncData = null;

            var damage = heroDef.CalculateDPS(stats.damage);

            List<Pair<string, float>> perkIncrease = null;
            float perkBonus = 0;

            // Defend damage perks apply to clan heroes and to heroes stationed at a base or mine;
            // attack damage perks apply to heroes in a squad. In any other case there are no perk
            // increases and perkBonus stays 0.
            if (clanHero || (_heroActionData != null && (_heroActionData.Type == HeroActionType.Base || _heroActionData.Type == HeroActionType.Mine)))
            {
                perkIncrease = PerkSource.GetPerks(ref perkBonus, perksProvider.getHeroDefendDamagePerk);
            }
            else if (_heroActionData != null && _heroActionData.Type == HeroActionType.Squad)
            {
                perkIncrease = PerkSource.GetPerks(ref perkBonus, perksProvider.getHeroAttackDamagePerk);
            }
            
            // Calling GetAbilityBonus with a base of 1 yields the summed attack boost fraction;
            // with the damage value it yields the absolute increase. For example, boosts of 0.1
            // and 0.05 on damage 200 give a multiplier of 0.15 and an increase of 30.
            var attackAbilityMultiplier = GetAbilityBonus(1, true);
            var attackAbilityIncrease = GetAbilityBonus(damage, true);

            // The increase shown is perkBonus times damage plus the ability increase. With
            // perkBonus 0.2 and the example above that is 0.2 × 200 + 30 = 70. Each perk's
            // fraction is also scaled to damage for the breakdown.
            if (perkIncrease != null || attackAbilityIncrease > 0)
            {
                var increases = perkIncrease == null ? null : perkIncrease.Select(inc => new Pair<string, float>(inc.Key, inc.Value * damage)).ToList();
                dmgIncData = new HeroSkillIncreaseData(Utils.Formatter.SmartRound(perkBonus * damage + attackAbilityIncrease), 0, attackAbilityIncrease, increases);
            }

            // Suffix for the DPS tooltip. It is empty unless a perk or ability bonus exists and
            // the combined bonus on d is at least 0.1. For example, d = 12.5 with perkBonus 0.2
            // and no ability gives +2.5.
            Func<float, string> attackBonusText = d => (perkBonus > 0.001f || attackAbilityMultiplier > 0.001f) && (d * attackAbilityMultiplier + d * perkBonus) >= 0.1f ? 
                ("+" + Utils.Formatter.FloatToString(d * perkBonus + d * attackAbilityMultiplier)): string.Empty;
            
            LocalizedString dpsTooltip;
            var dps = (float) stats.damage;
            // For burst heroes the damage is split across the shots of a burst, and the tooltip
            // shows the burst size and reload. The reload and the attack time are stored in
            // milliseconds and shown in seconds.
            if (heroDef.burst.HasValue)
            {
                dps = dps / heroDef.burst.Value;
                dpsTooltip = "tooltip_damage_per_second_burst".Localize(Utils.Formatter.FloatToString(dps), heroDef.burst.Value, Utils.Formatter.FloatToString((float) heroDef.burstReload.Value / 1000f), attackBonusText(dps));
            }
            else
            {
                dpsTooltip = "tooltip_damage_per_second".Localize(Utils.Formatter.FloatToString(dps), Utils.Formatter.FloatToString((float) heroDef.attackTime / 1000f), attackBonusText(dps));
            }
            CreateStatsItem("attack".Localize(), _spritesMap.GetSprite("attack"), Utils.Formatter.SplitNumber(damage), dpsTooltip, dmgIncData);
            #endregion
            
            #region PerkHealth
            // Defending heroes (clan, base, mine or carrier) also gain the defender health
            // modifier. Only the extra part counts: health 1000 with modifier 1.5 adds 500. A perk
            // fraction of 0.1 adds 100 and an ability boost of 0.05 adds 50, for a total of 650.
            // The increase data is attached only when the total is positive.
            if (clanHero|| (_heroActionData != null && (_heroActionData.Type == HeroActionType.Base || _heroActionData.Type == HeroActionType.Mine || _heroActionData.Type == HeroActionType.Carrier)))
            {
                var health = (stats.health * (float)_logic.Defs.commonVariables.defenderHeroHealthModifier) - stats.health;
                var defenceAbilityHealth = GetAbilityBonus(stats.health, false);
                var perkHealth = 0f;

                List<Pair<string, float>> healthIncrease = PerkSource.GetPerks(ref perkHealth, perksProvider.getHeroDefendHealthPerk);
                perkHealth *= stats.health;

                var totalHealth = health + perkHealth + defenceAbilityHealth;
                if (totalHealth > 0)
                {
                    var incs = healthIncrease == null
                        ? null
                        : healthIncrease.Select(inc => new Pair<string, float>(inc.Key, inc.Value * stats.health)).ToList();
                    
                    healthIncData = new HeroSkillIncreaseData(Utils.Formatter.SmartRound(totalHealth), health, defenceAbilityHealth, incs);
                }
            }
            else if (_heroActionData != null && _heroActionData.Type == HeroActionType.Squad)
            {
                var defenceAbilityHealth = GetAbilityBonus(stats.health, false);
                var perkHealth = 0f;
                List<Pair<string, float>> healthIncrease = PerkSource.GetPerks(ref perkHealth, perksProvider.getHeroAttackHealthPerk);
                perkHealth *= stats.health;
                
                var totalHealth = perkHealth + defenceAbilityHealth;
                if (totalHealth > 0)
                {
                    var incs = healthIncrease == null
                        ? null
                        : healthIncrease.Select(inc => new Pair<string, float>(inc.Key, inc.Value * stats.health)).ToList();
                    
                    healthIncData = new HeroSkillIncreaseData(Utils.Formatter.SmartRound(totalHealth), 0, defenceAbilityHealth, incs);
                }
            }
            #endregion
            
            CreateStatsItem("health".Localize(), _spritesMap.GetSprite("health"), Utils.Formatter.SplitNumber((long)stats.health), "tooltip_unit_health".Localize(), healthIncData);

            // Speed or position
            if (heroDef.squadSpeedPercent != null)
            {
                CreateStatsItem("squad_position".Localize(), _spritesMap.GetSprite("speed"), HeroRatingsHelper.GetSquadPosition(heroDef.squadSpeedPercent.Value), "tooltip_hero_squad_position".Localize());
            }
            else
            {
                CreateStatsItem("movement_speed".Localize(), _spritesMap.GetSprite("speed"), HeroRatingsHelper.GetMoveSpeedDescription((int) heroDef.moveSpeed), "tooltip_speed".Localize());                
            }
            
            // The range value is described by the same helper used for movement speed.
            CreateStatsItem("attack_range".Localize(), _spritesMap.GetSprite("range"), HeroRatingsHelper.GetMoveSpeedDescription((int) heroDef.attackRange), "tooltip_attack_range".Localize());

            var skillDef = _logic.Defs.heroSkills[heroDef.skillId];
            // The recommendation value is coloured with the text colour of the hero's skill type.
            CreateStatsItem("recommended_for".Localize(), null,("recommended_for_" + skillDef.type).Localize(), "tooltip_hero_recommend".Localize(), HeroSkillType.Create(skillDef.type).TextColor);

            Color skillColor = _colorsMap.GetColor("skill_" + skillDef.type);
            _skill.BackgroundImages.ForEach(image => image.color = skillColor);
            _skill.DescriptionText.text = heroDef.skillId.GetSkillDescription(_generalData.fusion, false, _logic);
            _skill.StackableText.text = Rambo.Extension.HeroSkillsExtension.GetAdditionalSkillDescription(heroDef.skillId, _logic);

            // A rare skill only exists on a hero instance, so a def-only view always hides the
            // panel.
            bool hasRareSkill = (_heroId == -1) ? false : (this.hero.rareSkillId != null);
            _rareSkill.Container.SetActive(hasRareSkill);
            if (hasRareSkill)
            {
                _rareSkill.BackgroundImages.ForEach(image => image.color = skillColor);
                _rareSkill.DescriptionText.text = this.hero.rareSkillId.GetSkillDescription(_generalData.fusion, false, _logic);
                _rareSkill.StackableText.text = Rambo.Extension.HeroSkillsExtension.GetAdditionalSkillDescription(this.hero.rareSkillId, _logic);
            }
        }

        /// <summary>
        /// Rebuilds every section from _generalData, in this order: stats grid, 3D preview, place
        /// and level buttons, the matching element on an open hero select screen, skill slots, lock
        /// icon and expertise. The flag controls whether the place button can appear.
        /// </summary>
        private void InitWithGeneralData(bool isLocaltedOnMap)
        {
            _isLocaltedOnMap = isLocaltedOnMap;
            var heroDef = _logic.Defs.heroes[_generalData.defId];

            UpdateHeroMainInfo();
            InitializePreview(heroDef.prefabId);
            InitButtons();

            var heroSelectScreen = _guiManager.TryGet<ScreenHeroSelect>();
            if (heroSelectScreen != null)
                heroSelectScreen.UpdateElement(_generalData.defId);

            InitSlotSkills();
            UpdateLockedIcon();
            
            InitExpertiseData();
        }

        /// <summary>
        /// Sums the boost fractions of the hero's active ability effects, each multiplied by
        /// baseValue: attack boosts when attack is true, health boosts otherwise. A def-only hero
        /// (_heroId -1) always gets 0.
        /// </summary>
        private float GetAbilityBonus(float baseValue, bool attack)
        {
            var bonus = 0.0f;
            if (_heroId != -1)
            {
                var effects = hero.GetHeroAbilityEffects(IsOwnHero, _logic);
                foreach (var effectId in effects)
                {
                    var def = _logic.Defs.heroAbilityEffects[effectId];
                    if (attack)
                    {
                        if (def.effect.boostAttack != null)
                        {
                            bonus += (float)(def.effect.boostAttack.Value * baseValue);
                        }
                    }
                    else
                    {
                        if (def.effect.boostHealth != null)
                        {
                            bonus += (float)(def.effect.boostHealth.Value * baseValue);
                        }
                    }
                }
            }

            return bonus;
        }
        
        /// <summary>
        /// Closes and removes the existing slot views, walking backwards so that RemoveAt keeps the
        /// remaining indices valid, then creates one view per configured slot. For a def-only hero
        /// the view model gets a null hero.
        /// </summary>
        private void InitSlotSkills()
        {
            int slotsCount = _logic.Defs.skillSlotsSettings.maxSkillSlots;

            for (int i = _skillSlots.Count - 1; i >= 0; i--)
            {
                _skillSlots[i].Close();
                _skillSlots.RemoveAt(i);
            }

            for (int i = 0; i < slotsCount; i++)
            {
                var slotViewModel = ViewModel.CreateChildViewModel<UpgradeableSkillSlotViewModel>();
                slotViewModel.Init(hero, i, IsOwnHero);

                var slotView = GuiManager.ShowComponent<UpgradeableSkillSlotView>(_slotsParent, slotViewModel);
                // Both goto buttons and the slot click lead into the boost dialog, at the skill
                // slots or the fuse tab.
                slotView.Init(new ButtonCallbackEntry("goto_button".Localize(), GoToSlotSkillsClicked), new ButtonCallbackEntry("goto_button".Localize(), GoToFuseClicked), GoToSlotSkillsClicked);
                
                _skillSlots.Add(slotView);
            }
        }

        public void OpenFilterTooltip()
        {
            _filterLabelTooltipButton.Show();
        }

        /// <summary>
        /// Opens the boost dialog at the first tab that has something to do: Boost if the hero can
        /// be boosted, else Fuse if it can be fused, else the skill slots.
        /// </summary>
        public void UpgradeClicked()
        {
            var tab = (OwnHeroModel.CanBoost(out var _)) ? BoostHeroDialog.DialogTab.Boost : (OwnHeroModel.CanFuse() ? BoostHeroDialog.DialogTab.Fuse : BoostHeroDialog.DialogTab.SkillSlots);
            GoToBar(tab);
        }

        public void GoToFuseClicked()
        {
            GoToBar(BoostHeroDialog.DialogTab.Fuse);
        }

        public void GoToSlotSkillsClicked()
        {
            GoToBar(BoostHeroDialog.DialogTab.SkillSlots);
        }

        /// <summary>
        /// Requires _heroes when the buttons are requested. With one hero or fewer the buttons are
        /// hidden, because paging would only lead back to the same hero.
        /// </summary>
        private void InitializeScrollButtons(bool showNextPrevButtons)
        {
            if (showNextPrevButtons)
            {
                _sortedHeroes = new List<int>();
                foreach (var hero in _heroes)
                {
                    _sortedHeroes.Add(hero.heroId);
                }

                if (_sortedHeroes.Count > 1)
                {
                    _sortedHeroes.Sort(new HeroItemsComparer(_dataCenter));
                }
                else
                {
                    showNextPrevButtons = false;
                }
            }

            _prevButton.SetActive(showNextPrevButtons);
            _nextButton.SetActive(showNextPrevButtons);
        }

        /// <summary>
        /// Moves the event subscriptions from the old hero to the new one and then refreshes the
        /// view. IsOwnHero depends on _heroId, so the first call, while the id is still -1, skips
        /// the removal, and the new id must be set before the listeners are added.
        /// </summary>
        private void SetHero(int heroId)
        {
            if (IsOwnHero)
            {
                RemoveHeroListener(_heroId);
            }
            
            _heroId = heroId;
            
            if (IsOwnHero)
            {
                AddHeroListener(_heroId);
            }
            
            RefreshExistingHeroContent();
        }
        
        /// <summary>
        /// For a hero instance the controllers are fed the hero itself. The handler is removed
        /// before it is added so that repeated refreshes never register it twice, and
        /// UpdateExpertiseData then runs from RefreshExistingHeroContent. A def-only hero is
        /// described by its fusion and expertise points and is refreshed here directly.
        /// </summary>
        private void InitExpertiseData()
        {
            if (_heroId != -1)
            {
                _abilitiesController.Init(hero, _logic);
                
                _expertiseController.Init(hero, IsOwnHero, _logic, _guiManager, _dataCenter);
                _expertiseController.OnExpertiseLevelChanged -= OnExpertiseLevelChanged;
                _expertiseController.OnExpertiseLevelChanged += OnExpertiseLevelChanged;
            }
            else
            {
                _expertiseController.Init(_generalData.fusion, _generalData.expertisePoints, _logic);
                _abilitiesController.Init(_generalData.defId, _logic.Queries.Heroes.GetExpertiseLevel(_generalData.expertisePoints), _logic);
                UpdateExpertiseData();
            }
        }

        /// <summary>
        /// Refreshes the expertise and ability views and then wires click handlers on the fresh
        /// ability slots. Ability bonuses exist only for a hero instance.
        /// </summary>
        private void UpdateExpertiseData()
        {
            _expertiseController.UpdateContent();
            _abilitiesController.UpdateSlots();

            var slots = _abilitiesController.GetSlots();
            
            for (var slotIdx = 0; slotIdx < slots.Count; slotIdx++)
            {
                InitAbilitySlotClickHandlers(slotIdx, slots[slotIdx]);
            }

            if (_heroId != -1)
            {
                _bonusesController.Init(hero, IsOwnHero, _logic);
            }
        }

        /// <summary>
        /// The help tooltip is enabled for every slot of an own hero but only for filled slots of
        /// other heroes. Other players' heroes get an information-only tooltip; own heroes also get
        /// action buttons whose state depends on the hero's availability.
        /// </summary>
        private void InitAbilitySlotClickHandlers(int slotIdx, AbilitiesSlot slot)
        {
            var tooltip = slot.GetComponent<ButtonHelpTooltip>();
            if (IsOwnHero || slot.State == AbilitiesSlot.SlotState.Filled)
            {
                tooltip.enabled = true;
                tooltip.OnTooltipCreated += (t =>
                {
                    var expertiseSlotTooltip = t as ExpertiseSlotTooltip;
                    expertiseSlotTooltip.Init(_logic, hero, slotIdx, IsOwnHero);
                        
                    if (!IsOwnHero)
                        return;

                    bool canHeroBuy = OwnHeroModel.IsAvailable;
                    Action closeTooltip = () =>
                    {
                        tooltip.Close();
                    };
                    switch (slot.State)
                    {
                        case AbilitiesSlot.SlotState.Empty:
                            expertiseSlotTooltip.InitGreenButton(new ButtonCallbackEntry("insert_ability".Localize(), 
                                () =>
                                {
                                    GoToHeroAbilitiesDialog(slotIdx);
                                    closeTooltip();
                                }), canHeroBuy);
                            // Re-rolling the slot type is priced with the first entry of the
                            // configured re-roll cost, which is shown as the button text.
                            expertiseSlotTooltip.InitChangeTypeButton(new ButtonCallbackEntry(_logic.Defs.expertiseSettings.slotRerandomCost.First().Value.ToString(), 
                                () =>
                                {
                                    ChangeHeroAbilitySlotType(slotIdx);
                                    closeTooltip();
                                }), canHeroBuy);
                            break;
                        case AbilitiesSlot.SlotState.Filled:
                            // Improving is offered only below the card's last level: with 5
                            // levels, level 3 can still be improved but level 4 cannot.
                            var canImprove = slot.SlotItem.Level < _logic.Defs.heroAbilityCards[slot.SlotItem.DefId].levels.Length - 1;
                            if (canImprove)
                            {
                                expertiseSlotTooltip.InitGreenButton(new ButtonCallbackEntry("boost_tooltip".Localize(), 
                                                                                             () =>
                                                                                             {
                                                                                                 ImproveAbility(hero.heroId, slot.SlotItem, slotIdx);
                                                                                                 closeTooltip();
                                                                                             }), canHeroBuy);                                
                            }
                            expertiseSlotTooltip.InitOrangeButton(new ButtonCallbackEntry("options_change_name_button".Localize(), 
                                                                                          () =>
                                                                                          {
                                                                                              GoToHeroAbilitiesDialog(slotIdx);
                                                                                              closeTooltip();
                                                                                          }), canHeroBuy);
                            break;
                    }
                });
            }
            else
            {
                tooltip.enabled = false;
            }
        }

        /// <summary>
        /// Back from the ability dialog re-opens this dialog scrolled to the abilities; closing the
        /// ability dialog closes this one too.
        /// </summary>
        private void GoToHeroAbilitiesDialog(int slotIdx)
        {
            var dialog = _guiManager.ShowDialog<HeroAbilitySelectionDialog>();
            dialog.OnBack += OnBack;
            dialog.OnCloseCallback += Close;
            dialog.Init(_heroId, slotIdx);
        }

        /// <summary>
        /// The workshop can only be opened at a location. Elsewhere the player is asked to return
        /// home first, and the workshop opens once that move completes; the dialog's animation is
        /// turned off before returning.
        /// </summary>
        private void ImproveAbility(int heroId, AbilitiesSlot.AbilitiesSlotItem abilityItem, int slotIndex)
        {
            Action tryShowImproveAbilitiesDialog = () =>
            {
                TransitHandler.GoToWorkshop<InfoHeroDialog>(_dataCenter, _guiManager, null, WorkshopDialog.WorkshopTabs.Abilities, new HeroAbilitySlotTransitData(abilityItem, heroId, slotIndex));
            };
            if (!GameStateTools.IsLocation(GameStateManager.GameState))
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>();
                dialog.InitYesNoDialog("goto_base_title".Localize() , "goto_base_question".Localize(), "goto_button".Localize(), "cancel_button".Localize());
                dialog.OnYesCallback += () =>
                {
                    dialog.DisableAnimation();
                    GameStateManager.ReturnHome(tryShowImproveAbilitiesDialog);
                };
            }
            else
            {
                tryShowImproveAbilitiesDialog();
            }
        }

        private void ChangeHeroAbilitySlotType(int slotIdx)
        {
            // Once the slot type has changed, the whole hero view is refreshed so the new slot
            // type appears.
            HeroAbilitiesHelper.ShowChangeSlotTypeDialog(_logic, _guiManager, _heroId, slotIdx, () => { RefreshExistingHeroContent(); });
        }

        /// <summary>
        /// Overload with no level argument; it refreshes the stats and the expertise views and
        /// rebuilds the layout at once.
        /// </summary>
        private void OnExpertiseLevelChanged()
        {
            UpdateHeroMainInfo();
            UpdateExpertiseData();
            LayoutRebuilder.ForceRebuildLayoutImmediate(_contentLayout.RectTransform());
        }

        /// <summary>
        /// Replaces this dialog with a new one for the same hero, built from all the player's
        /// heroes and without paging buttons, and scrolled straight to the abilities.
        /// </summary>
        private void OnBack()
        {
            Close();
            var dialog = _guiManager.ShowDialog<InfoHeroDialog>();
            dialog.Init(_heroId, _logic.Data.self.heroes.Values, true);
            dialog.ScrollToAbilities(true);
        }
        
        /// <summary>
        /// Needs a hero instance. It copies the hero's current values into _generalData, applies
        /// its label, rebuilds every section and treats the hero as placed on the map when it has a
        /// map item id.
        /// </summary>
        public void RefreshExistingHeroContent()
        {
            _generalData.defId = hero.defId;
            _generalData.level = hero.level;
            _generalData.fusion = hero.fusionCounter;
            _generalData.expertisePoints = hero.expertisePoints ?? 0;
            
            SetHeroLabel(hero.label);
            InitWithGeneralData(hero.mapItemId.HasValue);
            UpdateExpertiseData();
            
            LayoutRebuilder.ForceRebuildLayoutImmediate(_contentLayout.RectTransform());
        }

        private void GoToBar(BoostHeroDialog.DialogTab TabIndx = BoostHeroDialog.DialogTab.Boost)
        {
            // This dialog and the hero select screen, along with all open dialogs, are closed
            // before the boost dialog opens, so it ends up on top. The data center is taken first:
            // a dialog closed without its animation (the lowest quality level) is disposed at once.
            var dataCenter = _dataCenter;
            Close();

            _guiManager.TryGet<ScreenHeroSelect>(screen => {
                screen.Close();
                _guiManager.CloseAllDialogs();
                }
            );

            // TryCreate may return no dialog, in which case nothing further happens.
            var dialog = BoostHeroDialog.TryCreate(dataCenter, _guiManager);
            if (dialog != null)
            {
                dialog.Init(_heroId, TabIndx);
            }
        }

        /// <summary>
        /// Builds the placement target for the current game state: a base on the current map by
        /// default; in the player's own mine it adds the cell id and hides the add-hero option; on
        /// a carrier it becomes a carrier placement. The hero's previous action is passed along,
        /// and all dialogs close once placement finishes.
        /// </summary>
        public void Place()
        {
            var screenHeroSelect = _guiManager.TryGet<ScreenHeroSelect>();
            if (screenHeroSelect != null)
            {
                screenHeroSelect.Close();
            }

            var heroActionData = new HeroActionData();

            heroActionData.Type = HeroActionType.Base;
            heroActionData.MapId = _logic.Data.map.id;
            heroActionData.ReplacingHeroId = _replacingHeroId;

            if (GameStateTools.IsOurMine(GameStateManager.GameState))
            {
                heroActionData.CellId = _logic.Queries.GetCellIdByMapId(heroActionData.MapId);
                heroActionData.ShowAddHero = false;
            }
            else if (GameStateTools.IsCarrier(GameStateManager.GameState))
            {
                heroActionData.Type = HeroActionType.Carrier;
            }

            PlacingHeroController.PlaceHero(_logic, _dataCenter, _guiManager, _heroId, _heroActionData, heroActionData, null, () => _guiManager.CloseAllDialogs());
        }

        public void LeftClicked()
        {
            OpenNextOrPrevHeroInfoDialog(false);
        }

        public void RightClicked()
        {
            OpenNextOrPrevHeroInfoDialog(true);
        }

        /// <summary>
        /// Steps through _sortedHeroes and wraps at both ends: with 3 heroes, next from index 2
        /// goes to 0 and previous from 0 goes to 2. An id that is missing from the list (index -1)
        /// goes to the first hero on next and the last on previous.
        /// </summary>
        private void OpenNextOrPrevHeroInfoDialog(bool next)
        {
            var curIndex = _sortedHeroes.IndexOf(_heroId);

            var newIdx = next ? curIndex + 1 : curIndex - 1;
            if (newIdx >= _sortedHeroes.Count)
            {
                newIdx = 0;
            }
            else if (newIdx < 0)
            {
                newIdx = _sortedHeroes.Count - 1;
            }

            SetHero(_sortedHeroes[newIdx]);
        }

        public void FolderClicked()
        {
        }

        /// <summary>
        /// Sends the inverted lock flag to the server, with a missing flag counting as unlocked. An
        /// overlay blocks input while the task runs, and the icon is refreshed when it completes.
        /// </summary>
        public void LockClicked()
        {
            bool locked = hero.locked ?? false;

            var task = _logic.ServerCommands.SetHeroLocked(_heroId, !locked);
            GuiManagerTools.ShowTaskBlockingOverlay<IProcessingTask>(_guiManager, task);
            task.Complete += OnLockedChanged;
        }

        private void OnLockedChanged(IProcessingTask task)
        {
            UpdateLockedIcon();
        }

        /// <summary>
        /// The icon is shown only for own heroes; a missing lock flag shows as unlocked.
        /// </summary>
        private void UpdateLockedIcon()
        {
            _lockIcon.gameObject.SetActive(IsOwnHero);
            if (IsOwnHero)
            {
                var locked = hero.locked ?? false;
                _lockIcon.sprite = _spritesMap.GetSprite(locked ? "locked" : "unlocked");
            }
        }

        /// <summary>
        /// Releases everything the dialog registered: the preview, the TopChanged handler, the
        /// label resource, the hero and controller event handlers and the listeners from
        /// AddHeroListener. The hero references are dropped afterwards.
        /// </summary>
        protected override void OnDispose()
        {
            DestroyPreview();
            _guiManager.TopChanged -= OnTopChanged;

            if (_labelResourceToken != null)
            {
                _labelResourceToken.Dispose();
            }
            
            if (IsOwnHero)
            {
                hero.expertiseLevelChanged -= OnExpertiseLevelChanged;    
            }

            if (_heroId != -1)
            {
                _expertiseController.OnExpertiseLevelChanged -= OnExpertiseLevelChanged;
            }
            
            if (IsOwnHero)
            {
                RemoveHeroListener(_heroId);    
            }

            if (_sortedHeroes != null)
            {
                _sortedHeroes.Clear();
                _sortedHeroes = null;
            }
            _heroes = null;

            base.OnDispose();
        }

        /// <summary>
        /// When the hero moves to or from a map, the view is rebuilt so that the place button and
        /// the perk context follow.
        /// </summary>
        private void OnHeroMapIdChanged(string mapId)
        {
            RefreshExistingHeroContent();
        }

        /// <summary>
        /// The map change event is taken straight from the player's hero dictionary; the expertise
        /// and label events come through the hero property. RemoveHeroListener must mirror this
        /// exactly.
        /// </summary>
        private void AddHeroListener(int heroId)
        {
            if (_logic.Data.self.heroes.ContainsKey(heroId))
            {
                _logic.Data.self.heroes[heroId].mapIdChanged += OnHeroMapIdChanged;
            }
            
            if (hero != null)
            {
                hero.expertiseLevelChanged += OnExpertiseLevelChanged;
                hero.labelChanged += SetHeroLabel;
            }
        }

        private void RemoveHeroListener(int heroId)
        {
            if (_logic.Data.self.heroes.ContainsKey(heroId))
            {
                _logic.Data.self.heroes[heroId].mapIdChanged -= OnHeroMapIdChanged;
            }
            
            if (hero != null)
            {
                hero.expertiseLevelChanged -= OnExpertiseLevelChanged;
                hero.labelChanged -= SetHeroLabel;
            }
        }

        /// <summary>
        /// The preview lives outside the dialog's hierarchy, so it is destroyed explicitly as soon
        /// as the dialog closes.
        /// </summary>
        protected override void OnClose()
        {
            DestroyPreview();
            base.OnClose();
        }

        private void DestroyPreview()
        {
            if (_previewRenderer != null && _previewRenderer.gameObject != null)
            {
                Destroy(_previewRenderer.gameObject);
                _previewRenderer = null;
            }
        }

        /// <summary>
        /// The spinner is shown or hidden by the renderer through the callback while the model
        /// loads, and OnPreviewLoaded runs when loading ends.
        /// </summary>
        private void InitializePreview(string prefabId)
        {
            DestroyPreview();
            _previewRenderer = _previewRendererPrefab.InstantiateInParent<PreviewRenderer>((Transform)null, false);
            _previewRenderer.Init(prefabId, _imageRect, _previewItemRotation, true, _spinner.SetActive, OnPreviewLoaded);
        }

        private void OnPreviewLoaded(GameObject go)
        {
            ShowPreview();
        }

        protected override void OnOpened() 
        {
            ShowPreview();
        }

        /// <summary>
        /// Called both when the dialog opens and when the model finishes loading, because either
        /// can happen first; nothing is shown until the dialog is open. The spinner stays visible
        /// while the model is still loading.
        /// </summary>
        private void ShowPreview()
        {
            if (IsDialogOpened == false)
            {
                return;
            }
            if (_previewRenderer != null)
            {
                _previewRenderer.Show(true);
                _spinner.SetActive(!_previewRenderer.IsLoaded);
            }
        }

        private void CreateFusionItem(string label, int counter, int max)
        {
            var go = _fusionItemPrefab.InstantiateInParent<FusionDetailsElement>(_grid.transform, false);
            go.Init(label, counter, max);
        }

        /// <summary>
        /// Every stats item is created in the grid, so UpdateHeroMainInfo's clearing removes them
        /// all.
        /// </summary>
        private InfoDetailsElement CreateStatsItem(string label, Sprite icon, string value, LocalizedString hint, InfoDetailsIncreaseData increase = null)
        {
            var go = _statsItemPrefab.InstantiateInParent<InfoDetailsElement>(_grid.transform, false);

            go.Init(label, value, hint, increase, icon);

            return go;
        }

        /// <summary>
        /// Overload for items with a coloured value and no increase data.
        /// </summary>
        private void CreateStatsItem(string label, Sprite icon, string value, LocalizedString hint, Color valueColor)
        {
            var go = CreateStatsItem(label, icon, value, hint, increase: null);
            go.SetValueColor(valueColor);
        }

        /// <summary>
        /// Open stat tooltips are hidden whenever the top view changes, so none of them stays on
        /// screen over another dialog.
        /// </summary>
        private void OnTopChanged(IGuiView view)
        {
            var details = _grid.GetComponentsInChildren<InfoDetailsElement>();
            if (details != null)
            {
                foreach (var detail in details)
                {
                    detail.HideTooltip();
                }
            }
            
            // The 3D preview is visible only while this dialog is the top view, so it does not
            // draw over other dialogs. While the game is loading it is left as it is.
            if (_previewRenderer != null && !GameStateTools.IsLoading(GameStateManager.GameState))
            {
                _previewRenderer.Show(ReferenceEquals(view, this));
            }
        }

        private void InitButtons()
        {
            InitPlaceButton();
            InitLevelButton();
        }

        private void InitPlaceButton()
        {
            // Placing needs an own, available hero that is not already on a map and not in an NPC
            // chain, and a game state that is not preview.
            var canPlace = !_isLocaltedOnMap && IsOwnHero && OwnHeroModel.IsAvailable && !_dataCenter.HeroesModel.IsInNpcChain(_heroId) && !GameStateTools.IsPreview(GameStateManager.GameState);
            _placeButton.gameObject.SetActive(canPlace);
        }

        private void InitLevelButton()
        {
            // Levelling needs an entry for the mercenary center in the player's levels and an own,
            // available hero; otherwise the button is greyed out and does not respond.
            bool canLevel = _logic.Data.self.levels.ContainsKey("mercenaryCenter") && IsOwnHero && OwnHeroModel.IsAvailable;
            GuiEffect.DesaturateEnable(!canLevel, _levelButton.gameObject, this);
            _levelButton.interactable = canLevel;
        }

        /// <summary>
        /// Tags the first free ability slot of the given type for the tutorial, or does nothing
        /// when there is none (-1). A click on it opens the ability selection dialog, and its help
        /// tooltip is turned off so that the click reaches the slot.
        /// </summary>
        public void TrySetTutorialNameForSlot(string newTutorialName, string slotType)
        {
            var indx = _abilitiesController.GetFreeSlotIndxWithTypeForTutorial(slotType);
            if (indx == -1)
            {
                return;
            }

            var slot = _abilitiesController.GetSlot(indx);
            slot.GetComponent<SpecialButton>().TutorialName = newTutorialName;
            slot.ActionClicked += clickedSlot => 
            {
                GoToHeroAbilitiesDialog(indx);
            };
            var buttonHelpTooltip = slot.GetComponent<ButtonHelpTooltip>();
            if (buttonHelpTooltip != null)
            {
                buttonHelpTooltip.enabled = false;
            }
        }
    }
}
