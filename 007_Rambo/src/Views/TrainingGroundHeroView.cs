/*
 * Shows the hero assigned to a training ground's squad as a map item. Init wires the menu, the
 * loader and squad events, and the HeroId setter swaps the displayed hero. Assigning a hero loads
 * its model, subscribes to its data events and rebuilds buttons and labels. RemoveHero undoes
 * those subscriptions and also stops the death timer coroutine and removes the progress bar. Every
 * hero data change leads back to SetupLabels, while death-time changes rebuild the progress bar
 * and buttons. SwitchState decides whether the boost button is grayed out and which reason is
 * shown when it is pressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Effects;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using lanvetor.rambo.client.queries;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.Views
{
    internal class TrainingGroundHeroView : MapItemBase
    {
        /// <summary>
        /// Init names the object with this prefix followed by the training ground id, e.g.
        /// "SquadHero-12".
        /// </summary>
        public const string HEROPLACE_NAME_PREFIX = "SquadHero-";

        [SerializeField]
        private LocationMapItemMenuManager _menuManager;

        [SerializeField]
        private Transform _heroContainer;

        [SerializeField]
        private Vector3 _bottomGuiAnchor;

        [SerializeField]
        private Vector3 _topGuiAnchor;

        private HeroLoader _heroLoader;

        private IGuiManager _guiManager;

        private IDataCenter _dataCenter;

        private int _trainingGroundId;

        private TrainingGroundView _trainingGroundView;

        /// <summary>
        /// Set by SwitchState when the hero can neither boost nor fuse; while non-null,
        /// OnBoostHeroClick shows it as an alert instead of opening the boost dialog.
        /// </summary>
        private LocalizedString _heroMaxLevelReason;

        private HeroModel _hero;

        /// <summary>
        /// Handle of the TickHeroDeath coroutine while the hero is dead; SetupButtons and
        /// RemoveHero stop it before replacing or dropping it.
        /// </summary>
        private Coroutine _heroDeathCoroutine;

        /// <summary>
        /// Set by OnApplicationQuit so that OnDispose skips RemoveHero during shutdown.
        /// </summary>
        private bool _quitting;

        protected override IDataCenter DataCenter
        {
            get
            {
                return this._dataCenter;
            }
        }

        protected override MapItemMenuManager MenuManager
        {
            get
            {
                return this._menuManager;
            }
        }

        /// <summary>
        /// Left empty: the serialized _menuManager is used as is and is initialized in Init.
        /// </summary>
        protected override void CreateMenuManager()
        {
        }

        /// <summary>
        /// Left empty: buttons come from SetupButtons, which passes them to InitButtons.
        /// </summary>
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
        }

        public event Action<TrainingGroundHeroView> ObjectSelected;

        /// <summary>
        /// Must run before HeroId is set, since the setter uses the data center, loader and menu
        /// manager assigned here; the SquadChanged subscription is removed in OnDispose.
        /// </summary>
        public void Init(int trainingGroundId, TrainingGroundView trainingGroundView, CommonMapItemSettings commonSettings, IDataCenter dataCenter, IGuiManager guiManager)
        {
            this._moveable = false;
            this._trainingGroundId = trainingGroundId;
            this._trainingGroundView = trainingGroundView;
            this._guiManager = guiManager;
            this._dataCenter = dataCenter;
            this.DataCenter.SquadsModel.SquadChanged += this.OnSquadChanged;
            base.name = "SquadHero-" + trainingGroundId;
            this._heroLoader = new HeroLoader(dataCenter, this._heroContainer, true);
            this._menuManager.Init(commonSettings, Rambo.Gui.Canvases.DynamicCanvas.Instance, base.transform);
            this._menuManager.SetTopGuiAnchor(this._topGuiAnchor);
            this._menuManager.SetBottomGuiAnchor(this._bottomGuiAnchor);
            this._menuManager.ShowMenu(this.IsThisSelected);
        }

		/// <summary>
		/// Copies effect points from the ViewData found among the children, including inactive
		/// ones. Points already registered are moved to the link's position, and new non-null
		/// points are registered and reparented to this transform.
		/// </summary>
		public void InitViewWrapper()
		{
			ViewData component = base.GetComponentInChildren<ViewData>(true);
			foreach (KeyValuePair<EffectType, EffectLink> keyValuePair in component.Links)
			{
				if (this._effectPoint.ContainsKey(keyValuePair.Key))
				{
					this._effectPoint[keyValuePair.Key].transform.position = keyValuePair.Value.EffectPoint.transform.position;
				}
				else if (keyValuePair.Value.EffectPoint != null)
				{
					this._effectPoint.Add(keyValuePair.Key, keyValuePair.Value.EffectPoint);
					this._effectPoint[keyValuePair.Key].transform.parent = base.transform;
				}
			}
			this.ViewData = component;
		}

		public void CreateArrow(float rotation = -90f)
		{
			// The callback sets the "_Direction" float on the material of the spawned arrow's
			// first child renderer, -90 by default.
			base.CreateEffect(EffectType.Arrow, delegate(GameObject fx)
			{
				fx.GetComponentInChildren<Renderer>().material.SetFloat("_Direction", rotation);
			});
		}

		public int? HeroId
		{
			get
			{
				if (this._hero != null)
				{
					return new int?(this._hero.Id);
				}
				return null;
			}
			// Returns early only when a hero is present and the same id is set again; any other
			// assignment, including null over null, clears the current hero first. An id that
			// HeroesModel resolves to null leaves only the change-hero button and the
			// "choose_squad_hero" label.
			set
			{
				int? heroId = this.HeroId;
				if (heroId != null && heroId.GetValueOrDefault() == value.GetValueOrDefault() && heroId != null == (value != null))
				{
					return;
				}
				this.RemoveHero();
				this._hero = this.DataCenter.HeroesModel.GetHero(value);
				if (this._hero != null)
				{
					string defId = this.DataCenter.Data.self.heroes[this._hero.Id].defId;
					this._heroLoader.LoadHero(defId);
					this.UpdateDeathProgressBar(this._hero);
					// Each handler added here is removed in RemoveHero, so any new subscription
					// needs a matching removal there.
					this._hero.Data.deathEndTimeChanged += this.OnHeroDeathEndTimeChanged;
					this._hero.Data.levelChanged += this.OnHeroLevelChanged;
					this._hero.Data.fusionCounterChanged += this.OnFusionCounterChanged;
					this._hero.Data.rareSkillIdChanged += this.OnHeroRareSkillChanged;
					this._hero.Data.skillSlotsChanged += this.OnHeroSkillSlotsChanged;
					this._hero.AbilitiesChanged += this.OnAbilitiesChanged;
				}
				this.SetupButtons(this._hero);
				this.SetupLabels(this._hero);
			}
		}

		/// <summary>
		/// Fills the menu labels with the hero's name, level, fusion counter, attack skill
		/// descriptions and attack set bonuses.
		/// </summary>
		private void SetupLabels(HeroModel hero)
		{
			if (hero == null)
			{
				this._menuManager.SetupLabels(LocalizedStringExtensions.Localize("choose_squad_hero"), null, null, null, null, null, null);
				return;
			}
			List<string> bonusTexts = new List<string>();
			List<KeyValuePair<int, string>> allSkillsList = hero.GetAllSkillsList();
			for (int i = 0; i < allSkillsList.Count; i++)
			{
				KeyValuePair<int, string> keyValuePair = allSkillsList.ElementAt(i);
				HeroSkillDef heroSkillDef = this.DataCenter.Defs.heroSkills[keyValuePair.Value];
				// Only skills of type "attack" are considered.
				if (!(heroSkillDef.type != "attack"))
				{
					HeroSkillEffectDef heroSkillEffectDef = heroSkillDef.effects.FirstOrDefault((HeroSkillEffectDef s) => s.unitBoost != null);
					// A skill is listed when it has no unit boost, when its boost names no unit,
					// or when the boost targets the unit type this squad holds; a boost for
					// another unit type is skipped.
					if (heroSkillEffectDef == null || string.IsNullOrEmpty(heroSkillEffectDef.unitBoost.unitId) || heroSkillEffectDef.unitBoost.unitId == this.DataCenter.Data.self.squads[this._trainingGroundId].units.defId)
					{
						bonusTexts.Add(hero.GetSkillDescription(keyValuePair.Value, true, keyValuePair.Key));
					}
				}
			}
			List<MapItemMenuLabels.EffectData> setBonusEffects = new List<MapItemMenuLabels.EffectData>();
			foreach (HeroAbilityBonusData heroAbilityBonusData in hero.GetAbilitySetBonuses())
			{
				HeroAbilitySetBonusDef heroAbilitySetBonusDef = this.DataCenter.Defs.heroAbilitySetBonuses[heroAbilityBonusData.id];
				if (DefTools.IsAttack(heroAbilitySetBonusDef))
				{
					setBonusEffects.Add(new MapItemMenuLabels.EffectData
					{
						Icon = heroAbilitySetBonusDef.icon,
						Text = heroAbilitySetBonusDef.name.Localize()
					});
				}
			}
			// The level shown is Data.level + 1, so a stored level of 4 is formatted as 5.
			this._menuManager.SetupLabels(hero.Def.name.Localize(), "lvl_formatted".Localize(new object[] { hero.Data.level + 1 }), new int?(hero.Data.fusionCounter), bonusTexts, null, null, setBonusEffects);
		}

		/// <summary>
		/// Rebuilds the button set. With a hero it adds Info plus either SpeedUp (dead) or
		/// BoostHero (alive), and ChangeHero is added in every case. Any earlier death ticker is
		/// stopped first, so only one runs.
		/// </summary>
		private void SetupButtons(HeroModel hero)
		{
			if (this._heroDeathCoroutine != null)
			{
				base.StopCoroutine(this._heroDeathCoroutine);
				this._heroDeathCoroutine = null;
			}
			Dictionary<CanvasButtonType, UnityAction> dictionary = new Dictionary<CanvasButtonType, UnityAction>();
			if (hero != null)
			{
				dictionary[CanvasButtonType.Info] = new UnityAction(this.OnHeroInfoClick);
				if (hero.Dead)
				{
					dictionary[CanvasButtonType.SpeedUp] = new UnityAction(this.OnHeroDeathSpeedup);
					this._heroDeathCoroutine = base.StartCoroutine(this.TickHeroDeath());
				}
				else
				{
					dictionary[CanvasButtonType.BoostHero] = new UnityAction(this.OnBoostHeroClick);
				}
			}
			dictionary[CanvasButtonType.ChangeHero] = new UnityAction(this.OnChangeSquadHeroClick);
			this._menuManager.InitButtons(dictionary);
		}

		private void UpdateSpeedupCost()
		{
			int resource = this._hero.CalculateSpeedUpCost().GetResource("real");
			this._menuManager.SetExtraButtonInfo(CanvasButtonType.SpeedUp, resource.ToString(), false);
		}

		/// <summary>
		/// Refreshes the speed-up price once per second until the hero is no longer dead, then
		/// clears its own handle.
		/// </summary>
		private IEnumerator TickHeroDeath()
		{
			while (this._hero.Dead)
			{
				this.UpdateSpeedupCost();
				yield return new WaitForSeconds(1f);
			}
			this._heroDeathCoroutine = null;
			yield break;
		}

		private void OnHeroLevelChanged(int a)
		{
			this.SetupLabels(this._hero);
		}

		private void OnFusionCounterChanged(int value)
		{
			this.SetupLabels(this._hero);
		}

		private void OnHeroRareSkillChanged(string rareSkill)
		{
			this.SetupLabels(this._hero);
		}

		private void OnHeroSkillSlotsChanged(SlotSkillItem[] skillSlots)
		{
			this.SetupLabels(this._hero);
		}

		private void OnAbilitiesChanged()
		{
			this.SetupLabels(this._hero);
		}

		/// <summary>
		/// Squads are keyed by training ground id, so changes to other squads are ignored.
		/// </summary>
		private void OnSquadChanged(int itemId, SquadModel squad)
		{
			if (itemId != this._trainingGroundId)
			{
				return;
			}
			this.SetupLabels(this._hero);
		}

		private void OnHeroDeathSpeedup()
		{
			GuiManagerTools.ShowHeroSpeedupDialog(this._guiManager, this._hero);
		}

		private void OnBoostHeroClick()
		{
			if (this._heroMaxLevelReason != null)
			{
				this._guiManager.ShowAlert(this._heroMaxLevelReason);
				return;
			}
            // TryCreate can return null, in which case nothing opens.
            var boostHeroDialog = BoostHeroDialog.TryCreate(this.DataCenter, this._guiManager, false);
            if (boostHeroDialog != null)
            {
                boostHeroDialog.Init(this._hero.Id, BoostHeroDialog.DialogTab.Boost, null);
            }
        }

		private void OnHeroInfoClick()
		{
			// Opens hero info for this hero, passing the data of every hero in HeroesModel
			// alongside the id.
			this._guiManager.ShowDialog<InfoHeroDialog>(true, false, null, null).Init(this._hero.Id, from h in this.DataCenter.HeroesModel.Heroes
			select h.Value.Data, true, false, null, false);
		}

		private void OnChangeSquadHeroClick()
		{
		    // Opens hero selection for a squad action whose squad id is this training ground id,
		    // with heroes filtered by CommonDisabler.
		    _guiManager
		        .ShowScreen<Rambo.Gui.Controllers.Heroes.Select.ScreenHeroSelect>(true, null, null)
		        .Init(
		            new HeroActionData
		            {
		                Type = HeroActionType.Squad,
		                SquadId = new int?(_trainingGroundId)
		            },
		            true,
		            null,
		            true,
		            new Func<Rambo.Gui.Data.Heroes.HeroData, Rambo.Gui.Controllers.Elements.DisabledHeroCardParams>(_dataCenter.HeroesModel.HeroDisablers.CommonDisabler),
		            null,
		            0,
		            true);
		}

		/// <summary>
		/// Re-reads the hero from HeroesModel by id, then refreshes the progress bar and buttons,
		/// which starts or stops the death ticker.
		/// </summary>
		private void OnHeroDeathEndTimeChanged(double? a)
		{
			HeroModel hero = this.DataCenter.HeroesModel.GetHero(new int?(this._hero.Id));
			this.UpdateDeathProgressBar(hero);
			this.SetupButtons(hero);
		}

		/// <summary>
		/// While the hero is dead a death timer bar is shown. Otherwise the bar is removed, and the
		/// units menu is shown if either this view or its training ground view is selected.
		/// </summary>
		private void UpdateDeathProgressBar(HeroModel hero)
		{
			if (hero.Dead)
			{
				this.AddDeathProgressBar(hero);
				return;
			}
			this._menuManager.RemoveTimeProgressBar();
			this._guiManager.TryGet<ScreenLocal>(delegate(ScreenLocal screen)
			{
				screen.TrySetUnitsMenuVisible(this.IsThisSelected || this._trainingGroundView.IsThisSelected);
			});
		}

		private void AddDeathProgressBar(HeroModel hero)
		{
			double duration = hero.DeadDuration;
			int elapsed = hero.GetElapsedDeathTime();
			// A negative elapsed time is folded into the duration: with DeadDuration 60 and
			// elapsed -5, the bar gets duration 65 starting at 0.
			if (elapsed < 0)
			{
				duration += -(double)elapsed;
				elapsed = 0;
			}
			this._menuManager.AddTimeProgressBar((int)duration, elapsed, "hero", true, false);
		}

		/// <summary>
		/// The model is unloaded, the bar removed and the ticker stopped even when no hero is set;
		/// event handlers are removed only when a hero is set.
		/// </summary>
		private void RemoveHero()
		{
			this._heroLoader.RemoveHero();
			this._menuManager.RemoveTimeProgressBar();
			if (this._heroDeathCoroutine != null)
			{
				base.StopCoroutine(this._heroDeathCoroutine);
				this._heroDeathCoroutine = null;
			}
			if (this._hero == null)
			{
				return;
			}
			this._hero.Data.deathEndTimeChanged -= this.OnHeroDeathEndTimeChanged;
			this._hero.Data.levelChanged -= this.OnHeroLevelChanged;
			this._hero.Data.rareSkillIdChanged -= this.OnHeroRareSkillChanged;
			this._hero.Data.skillSlotsChanged -= this.OnHeroSkillSlotsChanged;
			this._hero.Data.fusionCounterChanged -= this.OnFusionCounterChanged;
			this._hero.AbilitiesChanged -= this.OnAbilitiesChanged;
			this._hero = null;
		}

		public override void SwitchState(bool clear = false)
		{
			base.SwitchState(clear);
            if (this.ObjectSelected != null)
            {
			    this.ObjectSelected(this);
            }
			this._guiManager.TryGet<ScreenLocal>(delegate(ScreenLocal screen)
			{
				screen.TrySetUnitsMenuVisible(this.IsThisSelected);
			});
			if (this._hero != null)
			{
				this._heroMaxLevelReason = null;
				// A negative MercenaryCenterLevel grays out boost without calling CanBoost, so no
				// reason is stored and a press goes on to BoostHeroDialog.TryCreate.
				bool grayOutBoost = this.DataCenter.PlayerModel.MercenaryCenterLevel < 0;
				ReturnType_getMaxHeroLevel returnType_getMaxHeroLevel;
				// Otherwise, boost is grayed out and the reason kept only when the hero can
				// neither boost nor fuse.
				if (!grayOutBoost && !this._hero.CanBoost(out returnType_getMaxHeroLevel) && !this._hero.CanFuse())
				{
					this._heroMaxLevelReason = BoostHeroDialog.GetMaxHeroLevelReason(returnType_getMaxHeroLevel);
					grayOutBoost = true;
				}
				this._menuManager.GrayOutButton(CanvasButtonType.BoostHero, grayOutBoost);
			}
			this._menuManager.ShowMenu(this.IsThisSelected);
		}

		private void OnApplicationQuit()
		{
			this._quitting = true;
		}

		protected override void OnDispose()
		{
			// The squad subscription from Init is always removed, while hero cleanup is skipped
			// once the application is quitting.
			this.DataCenter.SquadsModel.SquadChanged -= this.OnSquadChanged;
			if (!this._quitting)
			{
				this.RemoveHero();
			}
			base.OnDispose();
		}
    }
}
