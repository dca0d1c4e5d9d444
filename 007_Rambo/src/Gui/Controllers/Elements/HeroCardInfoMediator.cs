/*
 * Fills a hero card either from a bare definition id (unowned) or from an owned hero looked up in
 * the data center, computing health and DPS through the shared-logic queries and setting level,
 * stars, skill text and layout colours. For an owned hero the card subscribes to the hero data's
 * label and death-end-time events while it is enabled. It drops those handlers on disable,
 * dispose, Clear and at the start of both Init methods, so a reused card never keeps reacting to a
 * previous hero. The death timer and the slot-skills container are shown as alternatives, and a
 * disabled state desaturates the card and suppresses the timer. Coroutines animate the stat
 * numbers, the skill-text glow and the slide of the slot-skills panel.
 */
namespace Rambo.Gui.Controllers.Elements
{
  using Data.Heroes;
  using Effects;
  using Extension;
  using Models;
  using Elravan.Common.Resources;
  using Elravan.Locale;
  using Elravan.Log;
  using Elravan.Resources;
  using Rambo.Services.ModelServices;
  using Rambo.Utils;
  using Rambo.Utils.GuiEffect;
  using lanvetor.rambo.defData;
  using SharedLogic;
  using lanvetor.rambo.client.queries;
  using lanvetor.rambo.gameData;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine;
  using UnityEngine.UI;

  class HeroCardInfoMediator : GuiView<ViewModelBase>
  {
    [SerializeField]
    private Image _heroImage;
    [SerializeField]
    private Text _levelText;
    [SerializeField]
    private AnimatedHeroStars _stars;
    [SerializeField]
		private Image _skillDescImage;
		[SerializeField]
		private GameObject _skillDescGlow;
		[SerializeField]
    private Text _skillDescText;
		[SerializeField]
		private Image _rareSkillDescImage;
		[SerializeField]
    private Text _rareSkillDescText;
    [SerializeField]
    private Text _healthText;
    [SerializeField]
    private Text _damageText;
    [SerializeField]
    private HeroCardDeathTimer _deathTimer;
    [SerializeField]
    private SpritesMap _sprites;
    [SerializeField]
    private ColorsMap _colorsMap;
    [SerializeField]
    private Tutorial.SpecialButton[] _bottomButton;
    [SerializeField]
    private RectTransform _mainSkillSlot;
    [SerializeField]
    private SkillSlotItem[] _skillSlotItems;
    /// <summary>
    /// Collapsed Y of the slot-skills container; InitOwnedHero resets to it and ShowSlotSkills
    /// returns to it when hiding.
    /// </summary>
    [SerializeField]
    private int _defaultSlotSkillsContainerPositionY;
    [SerializeField]
    private RectTransform _slotSkillsContainer;
    [SerializeField]
    private Image _skillsBackImage;
    [SerializeField]
    private Image _detailsBackImage;
    [SerializeField]
    private Tutorial.SpecialButton _emptyRareSkillButton;
    [SerializeField]
    private GameObject _rareSkillItem;
    [SerializeField]
    private GameObject _rareSkilGlow;
    /// <summary>
    /// Height per slot child used by ShowSlotSkills: the expanded Y is child count times this
    /// value.
    /// </summary>
    [SerializeField]
    private int _slotsOffsetY;
    [SerializeField]
    private Transform _skillSlotsParent;
    [SerializeField]
    private Text _disabledText;
    [SerializeField]
    private CountdownLabel _disabledCountdown;

    [SerializeField, Header("Filter")]
    private GameObject _filterParent;
    [SerializeField]
    private GameObject _noFilterObject;
    [SerializeField]
    private GameObject _filterObject;
    [SerializeField]
    private Image _labelImage;

    /// <summary>
    /// Set in InitCommon: Damage holds the DPS from the definition's CalculateDPS, not the raw
    /// damage stat.
    /// </summary>
    public int Damage { get; private set; }
    public int Health { get; private set; }

    private ISharedLogic _logic;
    private string _defId;
    private HeroModel _hero;
    /// <summary>
    /// Flipped by every ShowSlotSkills call to choose the next slide target.
    /// </summary>
    private bool _isSlotSkillsShown = false;
    /// <summary>
    /// True for unowned heroes or when the caller opts out; it also stops subscription to
    /// death-time changes.
    /// </summary>
    private bool _skipDeathTimer = false;
    private bool _showFilterImage;
    /// <summary>
    /// Current label sprite request; disposed before a new one is made so only one is outstanding.
    /// </summary>
    private IResource<Sprite> _iconLoader;
    private bool _isDisabled;

    private bool CanShowDeathTimer
    {
      get { return !_skipDeathTimer && _deathTimer != null; }
    }

    /// <summary>
    /// Level is zero-based (shown as level + 1); an expertiseLevel of -1 is the value InitOwnedHero
    /// passes when the hero has none.
    /// </summary>
    public void InitUnownedHero(ISharedLogic logic,  string defId, int level = 0, int fusionCount = 0, int expertiseLevel = -1)
    {
      RemoveOwnedHeroListeners();
      ResetDisabled();

      _logic = logic;
      _defId = defId;
      _hero = null;
      // With _hero null there is no owned data, so listeners, the rare skill and the death timer
      // are not used.
      _skipDeathTimer = true;

      // InitCommon reads _logic and _defId, so they must be assigned first.
      InitCommon(level, fusionCount, expertiseLevel);

      _rareSkillItem.SetActive(false);
      _filterParent.SetActive(false);
      _showFilterImage = false;
    }

    public void InitOwnedHero(ISharedLogic logic, IDataCenter dataCenter, int heroId, bool prevFusion = false, bool skipDeathTimer = false, bool showFilterImage = true)
    {
      _skipDeathTimer = skipDeathTimer;
      _showFilterImage = showFilterImage;
      ResetDisabled();

      // Puts the slot-skills panel back in its collapsed place for the new hero.
      if (_slotSkillsContainer != null)
      {
        _slotSkillsContainer.anchoredPosition = new Vector2(_slotSkillsContainer.anchoredPosition.x, _defaultSlotSkillsContainerPositionY);
      }

      // Must run before _hero is replaced, otherwise the old hero's events would stay bound to
      // this card.
      RemoveOwnedHeroListeners();
      _logic = logic;
      _hero = dataCenter.HeroesModel.Heroes[heroId];
      _defId = _hero.Data.defId;
      var expertiseLevel = _hero.Data.expertiseLevel.HasValue ? _hero.Data.expertiseLevel.Value : -1;
      InitCommon(_hero.Data.level, _hero.Data.fusionCounter, expertiseLevel, prevFusion);

      // SetRareSkill calls UpdateLayout again with an explicit value, overriding the layout
      // InitCommon just applied.
      SetRareSkill(_hero.Data.rareSkillId);

      InitDeathTimer();

      // If the card is already active, OnEnable will not fire again, so subscribe now; an inactive
      // card subscribes later in OnEnable.
      if (isActiveAndEnabled)
      {
        AddOwnedHeroListeners();
      }

      // When the card is inactive this is the only label refresh until OnEnable runs.
      UpdateLabelImage(_logic);

      if (ContainsViewModel && _skillSlotsParent != null)
      {
				if (_hero != null && _hero.SlotSkills != null)
				{
					// Removes the previous hero's slot views, walking backwards so indices stay
					// valid.
					for (int i = _skillSlotsParent.childCount - 1; i >= 0; i--)
					{
						var child = _skillSlotsParent.GetChild(i);
						Destroy(child.gameObject);
					}

					// Each new view becomes the first sibling, so the hierarchy order is the
					// reverse of SlotSkills: slots A, B, C end up as C, B, A.
					for (int i = 0; i < _hero.SlotSkills.Count; i++)
					{
						var slot = ViewModel.CreateChildViewModel<SkillSlotOnDefViewModel>();
            slot.Init(_hero.SlotSkills[i].Level, _hero.SlotSkills[i].SkillId);
						var v = GuiManager.ShowComponent<HeroCardSkillSlotView>(_skillSlotsParent, slot);
						v.transform.SetAsFirstSibling();

						var rotation = v.RectTransform().localRotation;
						rotation.z = 180f;
						v.RectTransform().localRotation = rotation;
					}
				}
      }
    }

    /// <summary>
    /// Clears any disabled state left from a previous SetDisabled so a reused card starts enabled.
    /// </summary>
    private void ResetDisabled()
    {
      _isDisabled = false;
      if (_disabledText != null)
      {
        _disabledText.gameObject.SetActive(_isDisabled);
      }

      GuiEffect.DesaturateEnable(_isDisabled, gameObject, this);
    }

    /// <summary>
    /// Hiding the timer through ShowDeathTimer also reactivates the slot-skills container.
    /// </summary>
    private void InitDeathTimer()
    {
      if (_deathTimer == null)
      {
        return;
      }

      if (_skipDeathTimer)
      {
        ShowDeathTimer(false);
      }
      else
      {
        _deathTimer.Init(_logic.TimeProvider, _hero);
      }
    }

    /// <summary>
    /// Without a filter parent the method continues regardless of the flag. An empty label shows
    /// the no-filter object; otherwise the label icon path is read from defs and the sprite arrives
    /// later through SetLabelIcon.
    /// </summary>
    private void UpdateLabelImage(ISharedLogic logic)
    {
      if (_filterParent != null)
      {
        _filterParent.SetActive(_showFilterImage);
        if (!_showFilterImage)
          return;
      }

      if (_labelImage != null && _hero != null)
      {
        var label = _hero.Data.label;
        if (string.IsNullOrEmpty(label))
        {
          SetLabelActive(false);
        }
        else
        {
          SetLabelActive(true);

          if (_iconLoader != null)
          {
            _iconLoader.Dispose();
            _iconLoader = null;
          }

          var path = logic.Defs.heroLabels[label].icon;
          _iconLoader = ResourceStorage.Instance.Get<Sprite>(path);
          _iconLoader.GetAsset(SetLabelIcon);
        }
      }
    }

    private void SetLabelActive(bool value)
    {
      _filterObject.SetActive(value);
      _noFilterObject.SetActive(!value);
    }

    /// <summary>
    /// The empty rare-skill button is requested only when no rare skill is set and the hero is
    /// rare, e.g. a rare hero with a null id gives true. Needs Init first, and reads _hero.Data
    /// when an id is given.
    /// </summary>
    public void SetRareSkill(string rareSkillId)
    {
      UpdateLayout(string.IsNullOrEmpty(rareSkillId) && _logic.Queries.Heroes.CheckRareHero(_defId));
      if (_emptyRareSkillButton != null)
      {
        _rareSkillItem.SetActive(!string.IsNullOrEmpty(rareSkillId));

        if (!string.IsNullOrEmpty(rareSkillId))
        {
          // The rare-skill box reuses the main skill's sprite and tint set in InitCommon.
          _rareSkillDescImage.sprite = _skillDescImage.sprite;
          _rareSkillDescImage.color = _skillDescImage.color;

          HeroSkillDef heroSkill = _logic.Defs.heroSkills[rareSkillId];
          _rareSkillDescText.text = rareSkillId.GetSkillDescription(_hero.Data.fusionCounter, false, _logic);
        }
      }
    }

    private void SetLabelIcon(Sprite sprite)
    {
      if (_labelImage == null)
        return;

      _labelImage.sprite = sprite;
      _labelImage.SetNativeSize();
    }

    /// <summary>
    /// Subscriptions follow the component's active lifetime.
    /// </summary>
    private void OnEnable()
    {
      AddOwnedHeroListeners();
    }

    private void OnDisable()
    {
      RemoveOwnedHeroListeners();
      // Stopping coroutines can leave an animated stat or slide at an intermediate value.
      StopAllCoroutines();
    }

    protected override void OnDispose()
    {
      base.OnDispose();
      RemoveOwnedHeroListeners();
      StopAllCoroutines();
    }

    /// <summary>
    /// Each handler is also invoked once at once so the card matches the current label and death
    /// time.
    /// </summary>
    private void AddOwnedHeroListeners()
    {
      if (_hero == null)
      {
        return;
      }

      _hero.Data.labelChanged += OnHeroLabelChanged;
      OnHeroLabelChanged(null);

      if (!_skipDeathTimer)
      {
        _hero.Data.deathEndTimeChanged += OnHeroDeathEndTimeChanged;
        OnHeroDeathEndTimeChanged(_hero.Data.deathEndTime);
      }
    }

    private void OnHeroLabelChanged(string label)
    {
      UpdateLabelImage(_logic);
    }

    /// <summary>
    /// Unsubscribing a handler that was never added does nothing, so this can run repeatedly.
    /// </summary>
    private void RemoveOwnedHeroListeners()
    {
      if (_hero != null)
      {
        _hero.Data.deathEndTimeChanged -= OnHeroDeathEndTimeChanged;
        _hero.Data.labelChanged -= OnHeroLabelChanged;
      }
    }

    /// <summary>
    /// Listeners are removed before _hero is cleared, because removal needs the hero reference.
    /// </summary>
    public void Clear()
    {
      RemoveOwnedHeroListeners();
      _hero = null;
      ShowDeathTimer(false);
      _stars.Clear();
    }

    /// <summary>
    /// A non-null death end time shows the timer; ShowDeathTimer still hides it while disabled.
    /// </summary>
    private void OnHeroDeathEndTimeChanged(double? deathTime)
    {
      if (_deathTimer == null)
      {
        return;
      }

      ShowDeathTimer(deathTime != null);
    }

    /// <summary>
    /// First toggles the slot-skills slide when slot views exist, then rechecks the timer.
    /// </summary>
    public void BottomAreaClick()
    {
      if (_skillSlotsParent != null && _skillSlotsParent.childCount > 0 && _hero != null && _hero.SlotSkills != null && _hero.SlotSkills.Count > 0)
      {
        ShowSlotSkills();
      }

      if (_deathTimer == null || _skipDeathTimer)
      {
        return;
      }

      // The timer stays visible only if it already was and the hero is dead, so a click can hide
      // the timer but never reveal it.
      var show = _deathTimer.gameObject.activeSelf;

      show = show && _hero != null && _hero.Dead;

      ShowDeathTimer(show);
    }

    private void ShowDeathTimer(bool show)
    {
      // this == null uses Unity's destroyed-object equality, catching calls that arrive after the
      // card was destroyed.
      if (this == null || _deathTimer == null || _deathTimer.gameObject == null || _slotSkillsContainer == null)
      {
        Tracer.LogError("ShowDeathTimer called on destroyed object, wtf?\n" + Environment.StackTrace, Elravan.Log.TagType.ELRAVAN);
        return;
      }

      // A disabled card never shows the timer.
      show = show && !_isDisabled;

      _deathTimer.gameObject.SetActive(show);
      _slotSkillsContainer.gameObject.SetActive(!show);
    }

    /// <summary>
    /// With prevFusion the stats and skill text use fusionCount - 1 while the stars still show
    /// fusionCount, e.g. 3 stars with second-fusion stats. Bottom buttons are locked unless the
    /// hero is owned and dead.
    /// </summary>
    private void InitCommon(int level, int fusionCount, int expertiseLevel, bool prevFusion = false)
    {
      var def = _logic.Defs.heroes[_defId];
      _heroImage.SetLoadableSprite(def.icon);

      ReturnType_calculateHeroStats heroStats;
      if (prevFusion)
      {
        heroStats = _logic.Queries.CalculateHeroStats(_defId, level, fusionCount - 1, expertiseLevel);
      }
      else
      {
        heroStats = _logic.Queries.CalculateHeroStats(_defId, level, fusionCount, expertiseLevel);
      }

      _healthText.text = Formatter.SplitNumber(Health = heroStats.health);
      _damageText.text = Formatter.SplitNumber(Damage = def.CalculateDPS(heroStats.damage));

      _levelText.text = (level + 1).ToString();

      _stars.Init(fusionCount, TextAnchor.MiddleCenter);

      var skill = _logic.Defs.heroSkills[def.skillId];
      _skillDescText.text = def.skillId.GetSkillDescription(prevFusion ? fusionCount - 1 : fusionCount, false, _logic);
      _skillDescImage.sprite = _sprites.GetSprite(skill.type);
      _skillDescImage.color = _colorsMap.GetColor(skill.type);

      var isDead = _hero != null && _hero.Dead;
      foreach (var bottomButton in _bottomButton)
      {
        bottomButton.Lock(!isDead, this);
      }

      UpdateLayout();
    }

    /// <summary>
    /// A null argument derives the button state: for a rare hero, owned with a null rareSkillId
    /// gives true, and unowned gives true; non-rare gives false. An explicit value is used as is.
    /// </summary>
    private void UpdateLayout(bool? _showEmptyRareSkillButton = null)
    {
      var def = _logic.Defs.heroes[_defId];

      var showEmptyRareSkillButton = _showEmptyRareSkillButton ?? false;
      if (!_showEmptyRareSkillButton.HasValue &&_logic.Queries.Heroes.CheckRareHero(_defId))
      {
        if (_hero != null)
        {
          showEmptyRareSkillButton = _hero.Data.rareSkillId == null;
        }
        else
        {
          showEmptyRareSkillButton = true;
        }
      }

      if (_emptyRareSkillButton != null)
      {
        _emptyRareSkillButton.gameObject.SetActive(showEmptyRareSkillButton);

        var heroType = def.GetHeroType();
        // Backgrounds and text colour are looked up by hero type plus a suffix, e.g. type +
        // "_skill_back".
        _skillsBackImage.sprite = _sprites.GetSprite(heroType + "_skill_back");
        _detailsBackImage.sprite = _sprites.GetSprite(heroType + "_details_back");

        var textColor = _colorsMap.GetColor(heroType + "_details_text_color");
        _damageText.color = textColor;
        _healthText.color = textColor;
      }
    }

    public void GlowRareSkill(bool glow)
    {
      if (_rareSkilGlow != null)
        _rareSkilGlow.SetActive(glow);
    }

    /// <summary>
    /// Slide target: collapsed when shown, otherwise child count times _slotsOffsetY, e.g. 3 slots
    /// with offset 50 gives Y 150. The flag flips at once, so a second call mid-slide reverses the
    /// target.
    /// </summary>
    public void ShowSlotSkills()
    {
      if (!ContainsViewModel || _skillSlotsParent == null)
      {
        return;
      }

      var newPos = _slotSkillsContainer.anchoredPosition;
      newPos.y = _isSlotSkillsShown ? _defaultSlotSkillsContainerPositionY : _skillSlotsParent.childCount * _slotsOffsetY;
      StartCoroutine(GuiEffect.AnimateSlide(_slotSkillsContainer, newPos, 0.4f));

      _isSlotSkillsShown = !_isSlotSkillsShown;
    }

    /// <summary>
    /// Requires an owned hero. Animates from the previous-fusion stats to the current ones: damage
    /// after 1 s, health after 1.5 s (0.5 s each), and the glowing skill text after 2 s.
    /// </summary>
    public void AnimateStatsProgress()
    {
      var def = _logic.Defs.heroes[_defId];
      var expertiseLevel = _hero.Data.expertiseLevel.HasValue ? _hero.Data.expertiseLevel.Value : -1;
      var prev = _logic.Queries.CalculateHeroStats(_defId, _hero.Data.level, _hero.Data.fusionCounter - 1, expertiseLevel);
      var next = _logic.Queries.CalculateHeroStats(_defId, _hero.Data.level, _hero.Data.fusionCounter, expertiseLevel);

      StartCoroutine(AnimationCoroutine(_damageText, def.CalculateDPS(prev.damage), def.CalculateDPS(next.damage), 0.5f, 1f));
      StartCoroutine(AnimationCoroutine(_healthText, prev.health, next.health, 0.5f, 1.5f));

      var glowColor = _colorsMap.GetColor("skill_glow");
      var text = def.skillId.GetSkillDescription(_hero.Data.fusionCounter, false, _logic, false, glowColor);
      StartCoroutine(SkillDescGlow(text, 2f));
    }

    /// <summary>
    /// Replaces the skill text only after the delay, then turns on the glow.
    /// </summary>
    private IEnumerator SkillDescGlow(string text, float delay)
		{
			yield return new WaitForSeconds(delay);
			_skillDescText.text = text;
			_skillDescGlow.SetActive(true);
		}

		/// <summary>
		/// Lerp clamps progress, and the loop checks the value computed before the last yield, so
		/// the final frame drawn shows exactly newValue. The glow colour set here stays after the
		/// animation.
		/// </summary>
		private IEnumerator AnimationCoroutine(Text textContainer, int currentValue, int newValue, float time, float delay)
    {
      yield return new WaitForSeconds(delay);
      textContainer.color = _colorsMap.GetColor("stats_glow");
      float timePass = 0;
      float progress = 0;
      while (progress <= 1)
      {
        progress = timePass / time;
        // The cast truncates, so intermediate numbers round toward zero.
        textContainer.text = Formatter.SplitNumber((int)Mathf.Lerp(currentValue, newValue, progress));
        yield return null;
        timePass += Time.deltaTime;
      }
    }

    /// <summary>
    /// Applies the disabled look and reason text, then re-evaluates the timer: shown only when
    /// enabled, owned and dead.
    /// </summary>
    public void SetDisabled(DisabledHeroCardParams disabledParams)
    {
      _isDisabled = disabledParams.IsDisabled;
      GuiEffect.DesaturateEnable(_isDisabled, gameObject, gameObject);
      GuiEffect.DesaturateEnable(disabledParams.DesaturatePortrait, _heroImage.gameObject,
                                 _heroImage.gameObject, false);
      _disabledText.gameObject.SetActive(_isDisabled);

      _disabledText.text = disabledParams.DisableReason;


      if (CanShowDeathTimer)
      {
        ShowDeathTimer(!_isDisabled && _hero != null && _hero.Dead);
      }

      // The countdown runs only for a disabled card with a remaining time; in any other case it is
      // switched off.
      if (_isDisabled && disabledParams.RemainTime != null)
      {
        _disabledCountdown.enabled = true;
        _disabledCountdown.SetFormat(disabledParams.RemainTimeLabel);
        _disabledCountdown.SetCountdownTime((long)disabledParams.RemainTime);
      }
      else
      {
        _disabledCountdown.enabled = false;
      }
    }
  }
}
