/*
 * Drives a hero's expertise panel: the level caption, a staged progress bar, the max-level labels
 * and two tooltips. It can be set up from a live Hero or from a bare fusion count and point total.
 * Both Init overloads build the bar's stage thresholds from the fuse and expertise-level
 * definitions before calling UpdateContent, so Init must run first. For an owned hero, it follows
 * point changes and animates the bar. SpendExpertiseCard sends a spend command and reports the
 * upgrade to statistics once the command completes.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Rambo.Resources;
using Rambo;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes.Info;
using Rambo.Gui.Tooltips;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Utils.GuiEffect;
using lanvetor;
using lanvetor.rambo.client.queries;
using lanvetor.rambo.defData;
using GameData = lanvetor.rambo.gameData.GameData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Rambo.Gui.Controllers.Elements
{
public class HeroExpertiseController : GuiView<ViewModelBase>
{
    [SerializeField]
    private Text                                    _levelText;
    
    [SerializeField]
    private BoostHeroDialogProgressBar              _expProgress;
    
    [SerializeField]
    private Text                                    _maxLevelLabel;
    [SerializeField]
    private Text                                    _currentLevelLabel;
    
    [SerializeField]
    private TooltipButton                           _spendCardTooltip;
    [SerializeField]
    private ButtonHelpTooltip                       _expertiseLevelTooltip;
	/// <summary>
	/// Created lazily each time the spend-card tooltip opens, as a child of this view's model.
	/// </summary>
	SpendExpertiseCardTooltipViewModel              _tooltipViewModel;
    /// <summary>
    /// Supplies definitions, queries and commands; every path reads it, so both Init overloads set
    /// it first.
    /// </summary>
    private Rambo.SharedLogic.ISharedLogic         _logic;
    /// <summary>
    /// Only set by the hero overload of Init, and used by UpgradeRank and Upgrade to find the info
    /// dialog.
    /// </summary>
    private IGuiManager                             _guiManager;
    private bool                                    _isOwnHero;
    /// <summary>
    /// Null when the points-only Init was used; UpdateContent then falls back to _fusion and
    /// _expertisePoints.
    /// </summary>
    private Hero                                    _hero;
    private int                                     _fusion;
    private int                                     _expertisePoints;

    /// <summary>
    /// Handlers are dropped on every hero Init, so listeners must subscribe after calling it.
    /// </summary>
    public event Action OnExpertiseLevelChanged;

    /// <summary>
    /// Sets the panel up for a concrete hero, enabling both tooltips only when the hero belongs to
    /// the player.
    /// </summary>
    public void Init(Hero hero, bool isOwnHero, Rambo.SharedLogic.ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter)
    {
        _logic     = logic;
        _guiManager = guiManager;
        _hero      = hero;
        _isOwnHero = isOwnHero;
        OnExpertiseLevelChanged = null;
        
        int[] expertiseStages = GetExpertiseStages(_hero.fusionCounter);
        _expProgress.Init(expertiseStages);
        // Removing before adding keeps exactly one OnLevelChanged handler on the bar across
        // repeated Init calls.
        _expProgress.OnLevelChanged -= OnLevelChanged;
        _expProgress.OnLevelChanged += OnLevelChanged;

        _expertiseLevelTooltip.Unsubscribe();
        if (_isOwnHero)
        {
            _hero.expertisePointsChanged += OnHeroExpertisePointsChanged;
            _spendCardTooltip.Setup<SpendExpertiseCardTooltip>(() =>
            {
                _tooltipViewModel = ViewModel.CreateChildViewModel<SpendExpertiseCardTooltipViewModel>();
                _tooltipViewModel.Init(_hero);
                return _tooltipViewModel;
            });
            _expertiseLevelTooltip.OnTooltipCreated += (HelpTooltipContentBase tooltip) => (tooltip as ExpertiseLevelTooltip).UpdateContent(_hero.heroId, _logic);

            // An owned hero that is not available keeps its spend-card button disabled and shown
            // desaturated.
            bool isHeroAvailable = dataCenter.HeroesModel.GetOwnHero(hero.heroId).IsAvailable;
            _spendCardTooltip.enabled = isHeroAvailable;
            GuiEffect.DesaturateEnable(!isHeroAvailable, _spendCardTooltip.gameObject, this);
        }
        else
        {
            _spendCardTooltip.enabled         = false;
            _expertiseLevelTooltip.enabled = false;
        }
        UpdateContent();
    }

    /// <summary>
    /// The argument is ignored and the hero's current points are read instead, with a missing value
    /// counted as 0.
    /// </summary>
    private void OnHeroExpertisePointsChanged(int? newPointsValue)
    {
        if (_expProgress == null)
            return;

        var newValue = _hero.expertisePoints.GetValueOrDefault(0);
        _expProgress.SetValueAnimated(newValue, newValue);
    }
    
    /// <summary>
    /// Builds the bar's thresholds: a leading 0, then the requiredPoints of each expertise level
    /// allowed by the fuse. Example: with 10 level definitions and maxExpertiseLevel 4, the count
    /// is min(11, 6) = 6, so the result is [0, req0, req1, req2, req3, req4]. The Min keeps the
    /// loop within the heroExpertiseLevels array.
    /// </summary>
    private int[] GetExpertiseStages(int fusion)
    {
        HeroFuseLevelDef fuseDef         = _logic.Defs.heroFuses[fusion];
        int              maxExpLevel                 = fuseDef.maxExpertiseLevel;
        int              stagesCount                 = Math.Min(_logic.Defs.heroExpertiseLevels.Length + 1, maxExpLevel + 2);
        var              expertiseStages             = new int[stagesCount];
        expertiseStages[0] = 0; //hardcode zero value for first stage
        for (int i = 0; i < stagesCount-1; i++)
        {
            expertiseStages[i + 1] = _logic.Defs.heroExpertiseLevels[i].requiredPoints;
        }
        return expertiseStages;
    }

    /// <summary>
    /// Sets the panel up without a hero, for a fusion count and point total alone, with both
    /// tooltips disabled.
    /// </summary>
    public void Init(int fusion, int expertisePoints, Rambo.SharedLogic.ISharedLogic logic)
    {
        _logic                 = logic;
        _fusion                = fusion;
        _expertisePoints       = expertisePoints;
        _expertiseLevelTooltip.Unsubscribe();
        _spendCardTooltip.enabled          = false;
        _expertiseLevelTooltip.enabled     = false;
        
        int[] expertiseStages = GetExpertiseStages(_fusion);
        _expProgress.Init(expertiseStages);
        
        UpdateContent();
    }

    /// <summary>
    /// Shows the level as a 0-based index plus one, so a hero with no level (-1) reads as level 0.
    /// </summary>
    public void UpdateContent()
    {
        // With a hero, a missing level counts as -1; without one, the level is derived from the
        // stored points.
        var currentLvl = _hero?.expertiseLevel.GetValueOrDefault(-1) ?? _logic.Queries.Heroes.GetExpertiseLevel(_expertisePoints);
        _levelText.text       = "expertise_level".Localize(currentLvl + 1);
        
        var experiense = _hero?.expertisePoints.GetValueOrDefault(0) ?? _expertisePoints;
        _expProgress.SetValue(experiense, experiense);

        HeroFuseLevelDef fuseDef = _logic.Defs.heroFuses[_hero?.fusionCounter ?? _fusion];
        int              maxLvl = fuseDef.maxExpertiseLevel;
        int              lastUnlockedLvl = _logic.Defs.heroExpertiseLevels.Length - 1;
        // Max is reached either at the last defined expertise level or at the cap of the hero's
        // fuse level, whichever comes first.
        var isMax = currentLvl == lastUnlockedLvl || currentLvl == maxLvl;
        _currentLevelLabel.gameObject.SetActive(!isMax);
        _maxLevelLabel.gameObject.SetActive(isMax);
    }
    
    /// <summary>
    /// Fired by the progress bar as it crosses a stage, which keeps the caption and an open level
    /// tooltip in step during animation.
    /// </summary>
    private void OnLevelChanged(int newLevel)
    {
        _levelText.text = "expertise_level".Localize(newLevel);

        if (_isOwnHero && (_expertiseLevelTooltip.Content != null))
        {
            (_expertiseLevelTooltip.Content as ExpertiseLevelTooltip).UpdateContent(_hero.heroId, _logic);
        }
        
        if (OnExpertiseLevelChanged != null)
        {
            OnExpertiseLevelChanged();
        }
    }

    /// <summary>
    /// Spends one expertise card. The statistics event is filled before the command, while the
    /// level still holds its old value.
    /// </summary>
    public void SpendExpertiseCard()
    {
        HeroUpgradeEvent evt;
        if (StatisticSystem.TryCreateEvent(out evt))
        {
            evt.ReasonType                                = "Expertise";
            evt.ReasonSubType         = (_hero.expertiseLevel.GetValueOrDefault(-1) + 1).ToString(); // +1 потому что лвл повышается
            evt.SetData(_hero);
        }
        
        // Runs when the command completes. It animates the bar to the new total and records the
        // level that results from the spend.
        Action onCompleete =
            () =>
            {
                // The bar is checked for null before use because this callback can run after the
                // panel is set up again or torn down.
                if (_expProgress == null) 
                    return;

                var newValue = _hero.expertisePoints.GetValueOrDefault(0);
                _expProgress.SetValueAnimated(newValue, newValue);

                if (evt != null)
                {
                    evt.ExpertiseLevel = (_hero.expertiseLevel.GetValueOrDefault(-1) + 1);
                    StatisticSystem.SendEvent(evt);
                }
            };
        _logic.Commands.SpendExpertiseCards(_hero.heroId, 1, onCompleete);
    }

    /// <summary>
    /// Pops a sequence of warnings for a reached expertise level. The level is a 0-based index into
    /// heroExpertiseLevels and is shown as level + 1.
    /// </summary>
    public static void ShowHeroExpertiseLevelChangedWarning(int level, Hero hero, IGuiManager guiManager, Rambo.SharedLogic.ISharedLogic logic)
    {
        HeroDef heroDef = logic.Defs.heroes[hero.defId];

        guiManager.ShowWarning("expertise_level_changed".Localize(level + 1), 0.5f);

        ExpertiseLevelDef expertiseLevelDef = logic.Defs.heroExpertiseLevels[level];
        if (expertiseLevelDef.additionalAbilitySlots.HasValue)
            guiManager.ShowWarning("hero_expertise_level_slot_unlocked_message".Localize(), 0.5f);

        // Levels that grant neither damage nor health need no stat comparison, so the method stops
        // here.
        if (!expertiseLevelDef.damageBonus.HasValue && !expertiseLevelDef.healthBonus.HasValue) return;

        // The previous level is one below, and level 0 compares against -1 (no expertise).
        // Example: level 3 compares stats at 2 and 3.
        int newExperLevel = level - 1 > -1 ? level - 1 : -1;

        ReturnType_calculateHeroStats oldHpDmg = logic.Queries.CalculateHeroStats(hero.defId, hero.level, hero.fusionCounter, newExperLevel);
        ReturnType_calculateHeroStats newHpDmg = logic.Queries.CalculateHeroStats(hero.defId, hero.level, hero.fusionCounter, level);

        if (expertiseLevelDef.damageBonus.HasValue)
        {
            // The raw damage gain is converted to DPS for the hero's definition, and the message
            // appears only when that gain is positive.
            int realDPSUp = DefTools.CalculateDPS(heroDef, newHpDmg.damage - oldHpDmg.damage);

            if (realDPSUp > 0)
                guiManager.ShowWarning("hero_expertise_level_damage_bonus_message".Localize(realDPSUp), 0.5f);
        }

        if (expertiseLevelDef.healthBonus.HasValue)
        {   
            // Unlike damage, the health gain is shown without checking that it is positive.
            guiManager.ShowWarning("hero_expertise_level_health_bonus_message".Localize(newHpDmg.health - oldHpDmg.health), 0.5f);
        }
    }

    /// <summary>
    /// Does nothing unless an InfoHeroDialog is currently open.
    /// </summary>
    public void UpgradeRank()
    {
        InfoHeroDialog infoHero = _guiManager.TryGet<InfoHeroDialog>();
        if (infoHero)
        {
            infoHero.GoToFuseClicked();
        }
    }
    
    public void Upgrade()
    {
        InfoHeroDialog infoHero = _guiManager.TryGet<InfoHeroDialog>();
        if (infoHero)
        {
            infoHero.UpgradeClicked();
        }
    }
}
}
