/*
 * A Unity card that shows one of three layouts: an owned hero, an unowned hero from its
 * definition, or an empty slot. It also raises click events for whatever screen hosts it. Init is
 * the entry point and may run again on the same card: it first drops the expertise subscriptions
 * of any earlier hero, then picks a layout by the Data subtype. While an owned hero is shown, its
 * expertise changes pop warnings, unless an InfoHeroDialog is open. The subscriptions are released
 * on re-init and on destroy.
 */
using System;
using lanvetor.rambo.defData;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;
namespace Rambo.Gui.Controllers.Elements
{
	public class HeroCardElement : MonoBehaviour
	{
		public event Action AddHeroClicked;

		public event Action ChangeHeroClicked;

		public event Action HeroInfoClicked;

		public event Action EmptyAdditionalSkillClicked;

		[SerializeField]
		private GameObject _heroContent;

		[SerializeField]
		private GameObject _noHeroContent;

		[SerializeField]
		private Button _changeHeroButton;

		[SerializeField]
		private Button _infoButton;

		[SerializeField]
		private Text _emptyText;

		[SerializeField]
		private Text _hintText;

		[SerializeField]
		private Transform _hint;

		[SerializeField]
		private HeroCardInfoMediator _heroInfo;

		[SerializeField]
		private AnimatedHeroStars _stars;

		[SerializeField]
		private Text _healthIncreaseText;

		[SerializeField]
		private Text _damageIncreaseText;

		[SerializeField]
		private Image _backImage;

		[SerializeField]
		private SpritesMap _backSprites;

		[SerializeField]
		private ColorsMap _colorsMap;

		/// <summary>
		/// Set only from Owned data; it decides both whether Init pre-fills the stars and whether
		/// AnimateStats plays the star animation.
		/// </summary>
		private bool _animateStars;

		private int _health;

		private int _damage;

		private IGuiManager _guiManager;

		private ISharedLogic _logic;

		/// <summary>
		/// Chooses the rare or the common skin of the empty-slot layout.
		/// </summary>
		private bool _emptyIsRare;

		public HeroModel Hero { get; set; }

		public HeroDef Def { get; set; }

		public void Init(IDataCenter dataCenter, ISharedLogic logic, Data heroData, IGuiManager guiManager, bool showChangeButton = true, bool showInfoButton = true, bool emptyIsRare = false, bool showFilterImage = false)
		{
			// Must run before the fields are reassigned, so the previous hero's events stop
			// reaching this card.
			UnsubscribeHero();
			_logic = logic;
			_guiManager = guiManager;
			_logic = logic;
			_emptyIsRare = emptyIsRare;
			// Overwrites any disabled state from an earlier call, so it does not carry over to the
			// new content.
			SetDisabledParams(DisabledHeroCardParams.CreateCommonParams(null));
			if (heroData != null)
			{
				_heroContent.SetActive(true);
				_noHeroContent.SetActive(false);
				// Data is expected to be Owned or Unowned; any other subtype fails the cast in the
				// else branch.
				Data.Owned owned = heroData as Data.Owned;
				if (owned != null)
				{
					// HeroId must be a key in Heroes. The subscriptions below stay until
					// UnsubscribeHero runs.
					Hero = dataCenter.HeroesModel.Heroes[owned.HeroId];
					Hero.ExpertiseLevelChanged += OnExpertiseLevelChanged;
					Hero.ExpertisePointsChanged += OnExpertisePointsChanged;
					_animateStars = owned.AnimateStars;
					HeroActionData heroAction = dataCenter.HeroesModel.GetHeroAction(owned.HeroId);
					// The flag passed here is whether the hero's current action is an NPC chain.
					_heroInfo.InitOwnedHero(logic, dataCenter, owned.HeroId, _animateStars, heroAction.Type == HeroActionType.NpcChain, showFilterImage);
					if (owned.PrevRareSkill != null)
					{
						_heroInfo.SetRareSkill(owned.PrevRareSkill);
					}
					if (_animateStars)
					{
						_stars.SetStarsFill();
					}
				}
				else
				{
					Data.Unowned unowned = (Data.Unowned)heroData;
					Def = _logic.Defs.heroes[unowned.DefId];
					// With a boost, its level and fusion counter are used, and a missing value
					// becomes 0. Without a boost, the level is 0, FuseCount is used and the change
					// button is hidden whatever the caller asked.
					if (unowned.boost != null)
					{
						_heroInfo.InitUnownedHero(logic, unowned.DefId, unowned.boost.level.GetValueOrDefault(), unowned.boost.fusionCounter.GetValueOrDefault());
					}
					else
					{
						showChangeButton = false;
						_heroInfo.InitUnownedHero(logic, unowned.DefId, 0, unowned.FuseCount);
					}
				}
				// Relies on Hero or Def having been set above. In the owned branch Hero is
				// non-null, so its rare type picks the sprite.
				UpdateBackground();
				// With 0 totals each difference is 0 minus the shown stat, so for non-negative
				// stats both increase labels are hidden.
				SetIncrease(0, 0);
				// A null hint hides the hint object.
				ShowHint("choose_hero".Localize(), null);
			}
			else
			{
				Hero = null;
				_heroContent.SetActive(false);
				_noHeroContent.SetActive(true);
				UpdateRareEmptyLayout();
			}
			// Applied after both branches, so an unowned hero without a boost ends up with the
			// change button hidden.
			_infoButton.gameObject.SetActive(showInfoButton);
			_changeHeroButton.gameObject.SetActive(showChangeButton);
		}

		private void UpdateRareEmptyLayout()
		{
			_backImage.sprite = _backSprites.GetSprite(_emptyIsRare ? "rare" : "common");
			_hintText.color = _colorsMap.GetColor(_emptyIsRare ? "rare_hint_color" : "common_hint_color");
			_emptyText.color = _colorsMap.GetColor(_emptyIsRare ? "rare_empty_color" : "common_empty_color");
		}

		private void UpdateBackground()
		{
			// With no sprite map, the background is left as it is.
			if (!(_backSprites == null))
			{
				if (Hero != null)
				{
					_backImage.sprite = _backSprites.GetSprite(Hero.HeroRareType);
				}
				else
				{
					_backImage.sprite = _backSprites.GetSprite(Def.GetHeroType());
				}
			}
		}

		private void OnExpertisePointsChanged(int points)
		{
			// Warnings are suppressed while an InfoHeroDialog is open.
			if (_guiManager.TryGet<InfoHeroDialog>() == null)
			{
				_guiManager.ShowWarning("expertise_points_changed".Localize(points));
			}
		}

		private void OnExpertiseLevelChanged(int level)
		{
			if (_guiManager.TryGet<InfoHeroDialog>() == null)
			{
				HeroExpertiseController.ShowHeroExpertiseLevelChangedWarning(level, Hero.Data, _guiManager, _logic);
			}
		}

		/// <summary>
		/// The arguments are totals, not deltas. For example, health 1200 against a shown health of
		/// 1000 displays "+200", and a damage equal to the shown damage hides its label.
		/// </summary>
		public void SetIncrease(int health, int damage)
		{
			SetIncreaseValue(_damageIncreaseText, damage - _heroInfo.Damage);
			SetIncreaseValue(_healthIncreaseText, health - _heroInfo.Health);
		}

		private void SetIncreaseValue(Text label, int value)
		{
			if (value <= 0)
			{
				label.gameObject.SetActive(false);
				return;
			}
			label.gameObject.SetActive(true);
			label.text = "+" + value.SplitNumber();
		}

		public void SetDisabledParams(DisabledHeroCardParams? disabledParams)
		{
			// Null falls back to DisabledHeroCardParams.Default.
			SetDisabledParams(disabledParams.GetValueOrDefault(DisabledHeroCardParams.Default));
		}

		public void SetDisabledParams(DisabledHeroCardParams disabledParams)
		{
			_heroInfo.SetDisabled(disabledParams);
			// Applies to the first Button under the empty content, including inactive ones.
			_noHeroContent.GetComponentInChildren<Button>(true).interactable = !disabledParams.IsDisabled;
		}

		/// <summary>
		/// A null emptyText keeps the current text, and a null hintText hides the hint.
		/// </summary>
		public void ShowHint(string emptyText, string hintText)
		{
			if (emptyText != null)
			{
				_emptyText.text = emptyText;
			}
			if (hintText == null)
			{
				_hint.gameObject.SetActive(false);
				return;
			}
			_hint.gameObject.SetActive(true);
			_hintText.text = hintText;
		}

		public void GlowRareSkill(bool glow)
		{
			_heroInfo.GlowRareSkill(glow);
		}

		public void OnEmptyAdditionalSkillClicked()
		{
			// Each Dispatch/On method raises its event only if a handler is attached; otherwise it
			// does nothing.
			if (this.EmptyAdditionalSkillClicked != null)
			{
				this.EmptyAdditionalSkillClicked();
			}
		}

		public void DispatchHeroInfoClicked()
		{
			if (this.HeroInfoClicked != null)
			{
				this.HeroInfoClicked();
			}
		}

		public void DispatchChangeHeroClicked()
		{
			if (this.ChangeHeroClicked != null)
			{
				this.ChangeHeroClicked();
			}
		}

		public void DispatchAddHeroClicked()
		{
			if (this.AddHeroClicked != null)
			{
				this.AddHeroClicked();
			}
		}

		public void SpeedUpClicked()
		{
			_guiManager.ShowHeroSpeedupDialog(Hero);
		}

		public void AnimateStats()
		{
			// Stars animate only for an owned hero created with AnimateStars; stats progress
			// animates for every layout.
			if (_animateStars)
			{
				_stars.AnimateStarFill();
			}
			_heroInfo.AnimateStatsProgress();
		}

		private void UnsubscribeHero()
		{
			if (Hero != null)
			{
				Hero.ExpertiseLevelChanged -= OnExpertiseLevelChanged;
				Hero.ExpertisePointsChanged -= OnExpertisePointsChanged;
				// Clearing Hero keeps a second call from unsubscribing twice.
				Hero = null;
			}
		}

		private void OnDestroy()
		{
			// Stops the hero model from holding handlers that point at a destroyed card.
			UnsubscribeHero();
		}

		/// <summary>
		/// Owned points at an existing hero by id; Unowned describes a hero from its definition id.
		/// </summary>
		public abstract class Data
		{
			public class Owned : Data
			{
				public int HeroId;

				/// <summary>
				/// When non-null, it is passed to SetRareSkill after the owned hero is initialised.
				/// </summary>
				public string PrevRareSkill;

				public bool AnimateStars;
			}

			public class Unowned : Data
			{
				public string DefId;

				public HeroBoostData boost;

				/// <summary>
				/// Used only when boost is null.
				/// </summary>
				public int FuseCount;
			}
		}
	}
}
