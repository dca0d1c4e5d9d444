/*
 * A card in the hero selection carousel that shows one of several kinds of data: an owned or
 * unowned hero, a chest, an add-hero slot or a banner. SetEnvironment must run before
 * Init(ScreenHeroSelectData), because that Init reads the stored dependencies, dispatches on the
 * data type and shows one block through SetActiveBlock. For owned heroes the card subscribes
 * Reinit to the hero's rent and NPC-chain-slot changes. OnClick then routes the click by the
 * card's state to the events, an alert, the subscription window or chest opening. Clear, Close and
 * OnDestroy undo those subscriptions and reset the highlight and the disabled state.
 */
using Elravan.Locale;
using evtedor;
using Rambo.Fx.Chest;
using Rambo.Gui;
using Rambo.Gui.Controllers.ChestInfo;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Controllers.SubscriptionWindow;
using Rambo.Gui.Data.Heroes;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using Rambo.Utils.GuiEffect;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class HeroSelectItem : MarketElementBase, IChestInfoItem, ICarouselItem<ScreenHeroSelectData>
	{
		/// <summary>
		/// Both hero Init overloads overwrite this from their showInfoButton argument.
		/// </summary>
		private bool _showInfoButton = true;

		[SerializeField]
		private SpecialButton _mainButton;

		[SerializeField]
		private Image _back;

		[SerializeField]
		private RectTransform _heroBlock;

		[SerializeField]
		private RectTransform _emptyBlock;

		[SerializeField]
		private RectTransform _bannerBlock;

		[SerializeField]
		private Image _bannerImage;

		[SerializeField]
		private Text _emptyBlockText;

		[SerializeField]
		private GameObject _infoButton;

		[SerializeField]
		private GameObject _filterButton;

		[SerializeField]
		private Image _statusImage;

		[SerializeField]
		private Image _blackout;

		[SerializeField]
		private HeroCardInfoMediator _heroInfo;

		[SerializeField]
		private SpritesMap _spriteMap;

		[SerializeField]
		private RectTransform _chestBlock;

		[SerializeField]
		private Image _chestImage;

		[SerializeField]
		private Text _chestCountText;

		[SerializeField]
		private Text _chestName;

		private ISharedLogic _sharedLogic;

		private IDataCenter _dataCenter;

		private IGuiManager _guiManager;

		private HeroModel _hero;

		/// <summary>
		/// Holds the action the owned hero is assigned to, fetched from HeroesModel; it drives the
		/// status image and is passed to OnHero.
		/// </summary>
		private HeroActionData _heroActionData;

		/// <summary>
		/// Called for every HeroData in Init to decide whether the card is disabled, and why.
		/// </summary>
		private Func<HeroData, DisabledHeroCardParams> _heroDisabler;

		/// <summary>
		/// Narrows the heroes handed to InfoHeroDialog; when it is null, every hero of the player
		/// is passed.
		/// </summary>
		private Func<Hero, bool> _heroFilter;

		private bool _isDisabled;

		private LocalizedString _disableReason;

		private int? _replaceHero;

		/// <summary>
		/// Holds the selection screen's settings, which supply HeroActionTypeSelector,
		/// ReplacingHeroId and HeroComparer; Init(ScreenHeroSelectData) dereferences it for owned
		/// heroes.
		/// </summary>
		private HeroActionData _targetHeroActionData;

		private Action<string> _chestCallback;

		/// <summary>
		/// Identifies this card's glow material to GuiEffect, so that Reset removes only this
		/// card's effect.
		/// </summary>
		private readonly object _highlightToken = new object();

		/// <summary>
		/// Records whether the glow is applied, so that it is applied once and reset only after it
		/// was applied.
		/// </summary>
		private bool _highlighted;

		public event Action<int, HeroActionData> OnHero;

		public event Action<string> OnHeroDef;

		/// <summary>
		/// When a handler is attached, clicks on a disabled card go to it instead of the rent or
		/// alert handling.
		/// </summary>
		public event Action<HeroSelectItem, HeroModel> OnDisabled;

		public event Action OnAddHero;

		public int HeroId
		{
			get;
			private set;
		}

		public string DefId
		{
			get;
			private set;
		}

		[Header("Info icon")]
		[SerializeField]
		private Image _statusIcon;

		[SerializeField]
		private Image _infoIcon;

		/// <summary>
		/// Shows a chest's reward hero as an unowned card with the given fuse count and level, with
		/// the info button hidden.
		/// </summary>
		public void Init(ISharedLogic sharedLogic, IGuiManager guiManager, ChestItemData item)
		{
			Init(sharedLogic, guiManager, item.DefId, false, item.FuseCount, item.HeroLevel, false);
		}

		public ScreenHeroSelectData Data
		{
			get;
			private set;
		}

		[SerializeField]
		private Text _chestDescription;

		public RectTransform Rect
		{
			get
			{
				return (RectTransform)this.transform;
			}
		}

		public LayoutElement LayoutElement
		{
			get
			{
				return base.GetComponent<LayoutElement>();
			}
		}

		public void EnableButton(bool enable)
		{
			var button = GetComponent<Button>();
			if(button != null)
			{
				button.enabled = enable;
			}
		}

		/// <summary>
		/// Stores the dependencies that Init(ScreenHeroSelectData) and OnClick later read.
		/// </summary>
		public void SetEnvironment(ISharedLogic sharedLogic, IGuiManager guiManager, IDataCenter dataCenter, HeroActionData targetHeroActionData, Action<string> chestCallback, Func<HeroData, DisabledHeroCardParams> heroDisabler, Func<Hero, bool> heroFilter)
		{
			this._heroDisabler = heroDisabler;
			this._guiManager = guiManager;
			this._sharedLogic = sharedLogic;
			this._dataCenter = dataCenter;
			_targetHeroActionData = targetHeroActionData;
			_chestCallback = chestCallback;
			_heroFilter = heroFilter;
		}

		/// <summary>
		/// Serves as the handler for hero change events. Clear runs first so that the following
		/// Init does not add duplicate handlers to the hero and to Data.
		/// </summary>
		public void Reinit()
		{
			Clear();
			Init(Data);
		}

		public void Init(ScreenHeroSelectData data)
		{
			Data = data;
			// This subscription is removed in ClearOnDestroy.
			Data.HighlightChanged += HighlightItem;
			HighlightItem(Data.Highlight);
			var heroData = data as HeroData;
			if(heroData != null)
			{
				string defId;
				// A HeroId of -1 marks a hero the player does not own, so the card is built from
				// DefId alone.
				if(heroData.HeroId != -1)
				{
					HeroActionType? heroActionType = null;
					// The selector lets the screen override the action type shown for each hero.
					if(_targetHeroActionData.HeroActionTypeSelector != null)
					{
						heroActionType = _targetHeroActionData.HeroActionTypeSelector(heroData);
					}
					Init(_sharedLogic, _guiManager, _dataCenter, heroData.HeroId, _heroDisabler, heroData.ShowInfoButton, _targetHeroActionData.ReplacingHeroId, heroActionType);

					var hero = _sharedLogic.Data.self.heroes[heroData.HeroId];

					gameObject.name = hero.defId;
					defId = hero.defId;
				}
				else
				{
					Init(_sharedLogic, _guiManager, heroData.DefId, false, 0, 0, heroData.ShowInfoButton);
					gameObject.name = heroData.DefId;
					defId = heroData.DefId;
				}
				// The background sprite is keyed by the hero's type.
				UpdateBackground(_sharedLogic.Defs.heroes[defId].GetHeroType());
				// The disabler decides the disabled state for both owned and unowned heroes.
				DisabledHeroCardParams disabledParams = _heroDisabler(heroData);
				SetDisabled(disabledParams);
				return;
			}
			var chestData = data as ChestData;
			if(chestData != null)
			{
				InitChest(chestData.DefId, chestData.Count);
				gameObject.name = chestData.DefId;
				return;
			}
			var addHeroData = data as AddHeroData;
			if(addHeroData != null)
			{
				InitAddHero();
			}
			var bannerData = data as BannerData;
			if(bannerData != null)
			{
				InitBanner(bannerData.Sprite);
			}
		}

		private void UpdateBackground(string heroType)
		{
			_back.sprite = _spriteMap.GetSprite(heroType);
		}

		private void HighlightItem(bool enable)
		{
			// The glow material is loaded from Resources only on the off-to-on transition.
			if(!_highlighted && enable)
			{
				_highlighted = true;
				GuiEffect.SetCustomMaterial(_back.gameObject, _highlightToken, Resources.Load<Material>("Materials/TutorialButtonGlow"), false);
			}
			else if(_highlighted && !enable)
			{
				_highlighted = false;
				GuiEffect.Reset(_back.gameObject, _highlightToken);
			}
			// Refreshes the tutorial name so that it gains or loses its Highlighted- prefix.
			SetTutorialMainButtonName();
		}

		public void Clear()
		{
			UpdateBackground("common");
			ClearOnDestroy();
		}

		/// <summary>
		/// Removes the Reinit handlers from the owned hero, clears the hero info, and applies
		/// CreateCommonParams(null) to reset the disabled state. Data is kept so that Reinit can
		/// rebuild the card from it.
		/// </summary>
		private void ClearOnDestroy()
		{
			if(_hero != null)
			{
				_heroInfo.Clear();
				_hero.HeroNpcChainSlotIdChanged -= Reinit;
				_hero.RentData.OnChanged -= Reinit;
				_hero = null;
			}
			if(_heroActionData != null)
			{
				_heroActionData = null;
			}
			SetDisabled(DisabledHeroCardParams.CreateCommonParams(null));
			if(Data != null)
			{
				Data.HighlightChanged -= HighlightItem;
				HighlightItem(false);
			}
		}

		/// <summary>
		/// Drops only the OnDisabled listeners; OnHero, OnHeroDef and OnAddHero stay attached.
		/// </summary>
		public void Close()
		{
			ClearOnDestroy();

			OnDisabled = null;
		}

		public void Usubscribe()
		{
			OnAddHero = null;
			OnHero = null;
			OnHeroDef = null;
			OnDisabled = null;
		}

		/// <summary>
		/// Sets up an unowned hero card. When maxLevel is true, the last indexes of the boost-level
		/// and fuse tables are used; for example, 10 boost levels give level 9.
		/// </summary>
		public void Init(ISharedLogic sharedLogic, IGuiManager guiManager, string defId, bool maxLevel = false, int fuseCount = 0, int heroLevel = 0, bool showInfoButton = false)
		{
			_sharedLogic = sharedLogic;
			_guiManager = guiManager;
			DefId = defId;

			SetActiveBlock(_heroBlock);

			if(maxLevel)
			{
				var boosts = _sharedLogic.Defs.heroBoostLevels;
				var maxHeroBoostLevel = boosts.Length - 1;
				var maxFuseCount = _sharedLogic.Defs.heroFuses.Length - 1;
				_heroInfo.InitUnownedHero(_sharedLogic, DefId, maxHeroBoostLevel, maxFuseCount);
			}
			else
			{
				_heroInfo.InitUnownedHero(_sharedLogic, DefId, heroLevel, fuseCount);
			}

			if(_blackout != null)
			{
				// The blackout image is given its own copy of its current material, named with a
				// _COPY suffix.
				var material = UnityEngine.Object.Instantiate(_blackout.material);
				material.name = $"{_blackout.material}_COPY";
				_blackout.material = material;
			}

			_showInfoButton = showInfoButton;
			_infoButton.gameObject.SetActive(_showInfoButton);

			// For unowned cards, _heroActionData is normally null after Clear, so the status image
			// stays hidden.
			InitHeroActionData();

			UpdateStatusIcon();
		}

		public void Init(ISharedLogic sharedLogic, IGuiManager guiManager, IDataCenter dataCenter, int heroId, Func<HeroData, DisabledHeroCardParams> heroDisabler, bool showInfoButton = true, int? replaceHero = null, HeroActionType? heroActionType = null)
		{
			_replaceHero = replaceHero;

			_sharedLogic = sharedLogic;
			_guiManager = guiManager;
			_dataCenter = dataCenter;
			_heroDisabler = heroDisabler;
			HeroId = heroId;

			// Both Reinit subscriptions are removed again in ClearOnDestroy.
			_hero = _dataCenter.HeroesModel.Heroes[HeroId];
			_hero.RentData.OnChanged += Reinit;
			_hero.HeroNpcChainSlotIdChanged += Reinit;

			// The tutorial names read _hero, so these calls must come after the lookup above.
			SetTutorialMainButtonName();

			SetTutorialInfoButtonName();
			SetTutorialFilterButtonName();

			_heroActionData = _dataCenter.HeroesModel.GetHeroAction(HeroId);
			if(heroActionType != null)
			{
				// A type from the screen's selector overwrites the action type that was fetched.
				_heroActionData.Type = heroActionType.Value;
			}

			SetActiveBlock(_heroBlock);

			_showInfoButton = showInfoButton;
			_infoButton.gameObject.SetActive(_showInfoButton);

			// The card is marked as specific when the screen compares heroes for clan war or
			// rarity, or when the hero is on an NPC chain.
			bool isSpecific = _targetHeroActionData.HeroComparer is ClanWarHeroComparer || _targetHeroActionData.HeroComparer is RareHeroComparer || _heroActionData.Type == HeroActionType.NpcChain;
			_heroInfo.InitOwnedHero(_sharedLogic, _dataCenter, _hero.Id, false, isSpecific);

			InitHeroActionData();
			UpdateStatusIcon();
			_hero.View();
		}

		public void InitAddHero()
		{
			SetActiveBlock(_emptyBlock);
			_back.sprite = _spriteMap["common"];
		}

		public void InitBanner(string sprite)
		{
			SetActiveBlock(_bannerBlock);
			_back.sprite = _spriteMap["common"];
			_bannerImage.SetLoadableSprite(sprite);
		}

		private void SetTutorialMainButtonName()
		{
			if(_hero == null)
			{
				return;
			}
			// For example, a hero with def "x" and id 5 is named HeroButton-x-5, or
			// Highlighted-HeroButton-x-5 while the card is highlighted.
			_mainButton.TutorialName = "HeroButton-" + _hero.Data.defId + "-" + HeroId;
			if(Data != null && Data.Highlight)
			{
				_mainButton.TutorialName = "Highlighted-" + _mainButton.TutorialName;
			}
		}

		private void SetTutorialInfoButtonName()
		{
			var specialButton = _infoButton.GetComponent<SpecialButton>();
			specialButton.TutorialName = "HeroInfoButton-" + _hero.Data.defId + "-" + HeroId;
		}

		private void SetTutorialFilterButtonName()
		{
			var specialButton = _filterButton.GetComponent<SpecialButton>();
			specialButton.SetButtonName("HeroFilterButton-" + _hero.Data.defId + "-" + HeroId);
		}

		/// <summary>
		/// Exactly one of the four blocks ends up active; the empty block also gets its localized
		/// add-hero text.
		/// </summary>
		private void SetActiveBlock(RectTransform block)
		{
			_heroBlock.gameObject.SetActive(_heroBlock == block);
			_chestBlock.gameObject.SetActive(_chestBlock == block);
			_bannerBlock.gameObject.SetActive(_bannerBlock == block);
			_emptyBlock.gameObject.SetActive(_emptyBlock == block);
			if(block == _emptyBlock)
			{
				_emptyBlockText.text = "add_hero".Localize();
			}
		}

		private void InitChest(string chestId, int count)
		{
			SetActiveBlock(_chestBlock);
			// The chest def is looked up by id, and its icon is shown at native size.
			var def = _sharedLogic.Defs.chests[chestId];
			_chestImage.SetLoadableSprite(def.icon);
			_chestImage.SetNativeSize();
			_chestCountText.text = count.ToString();
			_chestName.text = def.name.Localize();
			_chestDescription.text = def.desc.Localize();
			_back.sprite = _spriteMap["common"];
		}

		public void OnDestroy()
		{
			OnHero = null;
			OnAddHero = null;

			ClearOnDestroy();
		}

		private void InitHeroActionData()
		{
			// The status image is hidden by default and shown only for the five action types
			// handled below.
			_statusImage.sprite = null;
			_statusImage.gameObject.SetActive(false);
			
			if(_heroActionData != null)
			{
				switch(_heroActionData.Type)
				{
					case HeroActionType.Base:
						_statusImage.gameObject.SetActive(true);
						_statusImage.sprite = _spriteMap.GetSprite("base");
						break;
					case HeroActionType.Squad:
						_statusImage.gameObject.SetActive(true);
						_statusImage.sprite = _spriteMap.GetSprite("squad");
						break;
					case HeroActionType.Mine:
						_statusImage.gameObject.SetActive(true);
						_statusImage.sprite = _spriteMap.GetSprite("mines");
						break;
					case HeroActionType.Carrier:
						_statusImage.gameObject.SetActive(true);
						_statusImage.sprite = _spriteMap.GetSprite("carrier");
						break;
					case HeroActionType.NpcChain:
						_statusImage.gameObject.SetActive(true);
						_statusImage.sprite = _spriteMap.GetSprite("npc_chain");
						break;
				}
			}
		}

		/// <summary>
		/// A disabled card is checked first. Otherwise an owned hero raises OnHero, and any other
		/// card is handled by its data type.
		/// </summary>
		public void OnClick()
		{
			if(_isDisabled)
			{
				if(OnDisabled != null)
				{
					OnDisabled(this, _hero);
				}
				else if(_hero != null && _hero.RentData.IsRentable)
				{
					// A rentable disabled hero opens the subscription window only when the
					// subscription is inactive, and never shows the alert.
					bool hasSubscription = _dataCenter.SubscriptionModel.IsSubscriptionActive(ReservedDefId.NarcosClubSubscription);
					if(!hasSubscription) 
					{
						ShowSubscriptionWindowView();
					}
					return;
				}
				else if(_disableReason != null)
				{
					_guiManager.ShowAlert(_disableReason);
				}
			}
			else if(_hero != null)
			{
				if(OnHero != null)
				{
					OnHero(HeroId, _heroActionData);
				}
			}
			else
			{
				// This branch handles an unowned hero card; it always returns, even when OnHeroDef
				// has no handler.
				var heroData = Data as HeroData;
				if(heroData != null)
				{
					if(!string.IsNullOrEmpty(heroData.DefId))
					{
						if(OnHeroDef != null)
						{
							OnHeroDef(heroData.DefId);
						}
					}
					return;
				}
				var chestData = Data as ChestData;
				if(chestData != null)
				{
					// Each click creates a new chest manager. The callback receives the chest def
					// id once opening completes.
					var chestManager = new OpenChestManager(_sharedLogic);
					if(_chestCallback != null)
					{
						chestManager.Complete += () => _chestCallback(chestData.DefId);
					}
					chestManager.OpenChest(chestData.DefId);
					return;
				}
				var addHeroData = Data as AddHeroData;
				if(addHeroData != null)
				{
					// With no handler attached, control falls through to the banner check.
					if(OnAddHero != null)
					{
						OnAddHero();
						return;
					}
				}
				var bannerData = Data as BannerData;
				if(bannerData != null)
				{
					ShowSubscriptionWindowView();
				}
			}
		}

		public void ShowInfo()
		{
			// For an unowned hero, the presentation screen is shown for DefId, and closing it
			// returns to the rare hero def selection screen.
			if(_hero == null)
			{
				var screen = _guiManager.ShowScreen<ScreenHeroPresentation>();
				screen.Init(DefId, null, true);
				screen.CloseCallback += () => GuiManagerTools.ShowRareHeroDefSelectionScreen(_guiManager, _dataCenter);
				return;
			}

			ShowInfoHeroDialog();
		}

		private InfoHeroDialog ShowInfoHeroDialog()
		{
			var dialog = _guiManager.ShowDialog<InfoHeroDialog>();
			var heroes = GetFilteredHeroes();
			// The dialog receives the filtered hero list and the hero to replace.
			dialog.Init(HeroId, heroes, true, true, _replaceHero, false);
			return dialog;
		}

		private void ShowSubscriptionWindowView()
		{
			// Closes the hero select screen, if it is open, before showing the subscription
			// dialog.
			_guiManager.TryGet<ScreenHeroSelect>((screen) => screen.Close());
			_guiManager.ShowDialog<SubscriptionWindowView>();
		}

		private IEnumerable<Hero> GetFilteredHeroes()
		{
			// The Where filter is lazy, so it runs when the dialog enumerates the list.
			return _heroFilter != null
				? _sharedLogic.Data.self.heroes.Values.Where(_heroFilter)
				: _sharedLogic.Data.self.heroes.Values;
		}

		public void ShowFilterSelect()
		{
			if(_hero == null)
			{
				return;
			}

			// The filter tooltip is opened on top of the same info dialog that ShowInfo uses.
			var dialog = ShowInfoHeroDialog();
			dialog.OpenFilterTooltip();
		}

		public void SpeedUpHero()
		{
			GuiManagerTools.ShowHeroSpeedupDialog(_guiManager, _hero);
		}
		private void SetDisabled(DisabledHeroCardParams disabledParams)
		{
			// The flag and reason stored here drive OnClick, and the background is desaturated
			// while the card is disabled.
			_isDisabled = disabledParams.IsDisabled;
			_disableReason = disabledParams.DisableReason;
			_heroInfo.SetDisabled(disabledParams);
			GuiEffect.DesaturateEnable(_isDisabled, _back.gameObject, this);
		}

		public void Blackout(float blackout)
		{
			// The value becomes the alpha of a white tint; for example, 0.5 gives half opacity.
			// Values of 0 or below hide the overlay.
			if(blackout > 0)
			{
				_blackout.gameObject.SetActive(true);
				_blackout.color = new Color(1, 1, 1, blackout);
			}
			else
			{
				_blackout.gameObject.SetActive(false);
			}
		}

		public void UpdateContent()
		{
			UpdateStatusIcon();
		}

		private void UpdateStatusIcon()
		{
			// For an unowned def such as "abc", the new mark shows until the PlayerPrefs key
			// abc_rare_viewed exists, and only if the def's restriction is satisfied.
			_statusIcon.sprite = _spriteMap.GetSprite("status_new");
			if(_hero != null && _hero.IsNew())
			{
				SetStatusIconEnabled(true);
			}
			else if(_dataCenter != null && !string.IsNullOrEmpty(DefId)
				&& !PlayerPrefs.HasKey(DefId + "_rare_viewed"))
			{
				HeroDef heroDef = _dataCenter.Defs.heroes[DefId];
				RestrictionsDef restriction = heroDef.restriction;
				bool isUnlocked = true;
				if(restriction != null)
				{
					isUnlocked = _dataCenter.RestrictionManager.IsRestrictionSatisfied(restriction);
				}
				SetStatusIconEnabled(isUnlocked);
			}
			else
			{
				SetStatusIconEnabled(false);
			}
		}

		/// <summary>
		/// Exactly one of the status icon and the info icon is enabled at a time.
		/// </summary>
		private void SetStatusIconEnabled(bool active)
		{
			_statusIcon.enabled = active;
			_infoIcon.enabled = !active;
		}
	}
}
