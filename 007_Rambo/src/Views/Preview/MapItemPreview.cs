/*
 * Base class for previews of location map items. It binds a model, builds the item's prefab,
 * places the object either at the model's coordinates or in a named level slot, and fills the item
 * menu with name, level, stats and effects. Init must run first, because everything reads the
 * _model and data center it sets. Selecting an item hides its health bar, highlights the targets
 * of any zone effect it provides, and tints it with a boost material when heroes or zone effects
 * affect it. Deselecting reverses this. UpdateBoostEffect combines the boosting hero list and the
 * zone flag into that tint.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Log;
using Rambo.Battle.Fx;
using Rambo.Extension;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Models.HeroEffectManager;
using Rambo.Models.HeroEffectManager.EffectSources;
using static Rambo.Models.HeroEffectManager.MapHeroEffectManager;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using evtedor.battle;
using UnityEngine;
using UnityEngine.Events;


namespace Rambo.Views.Preview
{
	public abstract class MapItemPreview<T> : MapItemBase, IMapItemView where T : IMapItemModel
	{
        /// <summary>
        /// Set while the item is affected by a zone effect. It is combined with the boosting heroes
        /// to decide the tint.
        /// </summary>
        private bool _zoneEffectVisible;

        protected T _model;
        protected IGuiManager _guiManager;
        private IDataCenter _dataCenter;
        private string _currentPrefabId;

        protected LocationMapItemMenuManager _menuManager;
        /// <summary>
        /// Heroes currently boosting this item. An empty list means no hero tint.
        /// </summary>
        private List<HeroEffectSource> _boostingHeroes = new List<HeroEffectSource>();

        public event Action StopMoving;
		public event Action<Vector3> CoordsChanged;
		public event Action<IMapItemView> MapObjectInited;
		public event Action<IMapItemView> ObjectSelected;

		public Vector3 Coords => transform.position;
		public Vector2 CurrentPosition { get => Converter.Vector3ToVector2(transform.position); set => transform.position = Converter.Vector2ToVector3(value); }

		public bool IsBuilding => _model.IsBuilding;
		public string SlotId => _model.SlotId;
		public int ItemId => _model.ItemId;
		public IMapItemModel Model => _model;

		protected override IDataCenter DataCenter => _dataCenter;

		protected override MapItemMenuManager MenuManager => _menuManager;

		protected override void CreateMenuManager()
		{
			// May stay null. InitMenu, ShowHealthBar and SwitchState all check for that.
			_menuManager = GetComponentInChildren<LocationMapItemMenuManager>();
		}

		protected virtual MapItemViewBattleStats GetObjectStats()
		{
			// Считаем бонусы от хироев
			MapObjectStatsBoost heroBoost = null;
			// Merges every hero's stat boost into one. Heroes that give no boost are skipped, and
			// heroBoost stays null if none do.
			List<HeroEffectSource> heroEffects = DataCenter.MapModel.HeroEffectManager.GetHeroEffects(_model);
			foreach (HeroEffectSource heroEffect in heroEffects)
			{
				MapObjectStatsBoost boost = _model.GetHeroStatsBoost(heroEffect.Effects);
				if (boost == null)
					continue;
				if (heroBoost == null)
				{
					heroBoost = boost;
				}
				else
				{
					heroBoost.merge(boost);
				}
			}

			// Здоровье с учетом модели поврежденний
			int health = _model.GetBaseHealth();
			// A damaged item shows its health fraction rounded up. For example, base 1000 at a
			// fraction of 0.4555 gives 456.
			if (Model.DamageStateProxy.IsDamaged)
				health = (int)Math.Ceiling(health * Model.DamageStateProxy.HealthPercent);

			// Перки - НЕ ЗАВИСЯТ ОТ ПОВРЕЖДЕНИЙ
			MapObjectStatsBoost vsBoost = _model.GetPerksBoost();

			// The health bonus is a percentage of the shown health: hero and perk percents are
			// summed, so 10 and 5 on 400 health give 60.
			var objectStats = new Dictionary<Behaviours.MapItemMenuLabels.StatKey, float>
			{
				{Behaviours.MapItemMenuLabels.StatKey.Health, health},
				{Behaviours.MapItemMenuLabels.StatKey.HealthBonus, health * (((heroBoost?.health ?? 0) + vsBoost.health) / 100f)}
			};

			if (_model is IDefenseModel defenseModel)
			{
				// The damage bonus is the extra DPS from hero boosts plus the perk percent of the
				// unboosted DPS. For example, 100 base, 120 with heroes and 5 percent perks give
				// 25.
				var dpsWithoutBonus = defenseModel.CalculateDPS();
				var targetDps = dpsWithoutBonus * (vsBoost.damage / 100f);
				objectStats[Behaviours.MapItemMenuLabels.StatKey.Damage] = dpsWithoutBonus;
				objectStats[Behaviours.MapItemMenuLabels.StatKey.DamageBonus] =
					defenseModel.CalculateDPS(heroBoost) - dpsWithoutBonus + targetDps;
			}

			return new MapItemViewBattleStats()
			{
				Effects = MapItemView<IMapItemModel>.GetEffectData(heroEffects, _model.GetAffectedMapZoneEffects()),
				Stats = objectStats
			};
		}

		public int Size => _model.Size;

		public virtual void Init(IMapItemModel model, ITickScheduler scheduler, 
            IDataCenter dataCenter, IGuiManager guiManager, bool swappable)
		{
			_model = (T)model;
            _guiManager = guiManager;
			// Previews are never moveable, and SwitchState resets this flag as well.
			_moveable = false;
            _dataCenter = dataCenter;
            UpdatePrefab();

			// Free items follow the model's coordinates and are positioned at once. Slotted items
			// are placed at their level slot once the level is available.
			if (_model.SlotId == null)
			{
                _model.CoordsChanged += OnCoordsChanged;
				OnCoordsChanged(_model.ItemId, _model.Coords);
            }
			else
            {
                PlaceInSlot();
            }
            // Base init runs last, after the prefab and position are set.
            Init(model.MapItemDef);
        }

        public void Destroy()
		{
            UnityEngine.Object.Destroy(gameObject);
		}

		private void OnCoordsChanged(int itemId, Vector2 coords)
		{
			transform.position = Converter.Vector2ToVector3(coords);
		}

		private void PlaceInSlot()
		{
			// While the level is not loaded, the object stays hidden and waits for LevelLoadDone.
			if (DataCenter.LocationView.LevelLocation == null)
			{
				gameObject.SetActive(false);
                DataCenter.LocationView.LevelLoadDone += OnLevelDataLoaded;
				return;
			}
			OnLevelDataLoaded();
		}

		private void OnLevelDataLoaded()
		{
            // Removing the handler first makes it fire only once. Removing a handler that was
            // never added has no effect.
            DataCenter.LocationView.LevelLoadDone -= OnLevelDataLoaded;
			Transform slotTransform = DataCenter.LocationView.LevelLocation.GetSlotPosition(_model.SlotId);
			// Items whose slot is missing from the level stay hidden and are logged.
			if (slotTransform == null)
            {
                Tracer.Log("No slot defined for slot " + _model.SlotId + ", hiding map item " + gameObject.name, TagType.Location);
                gameObject.SetActive(false);
			}
			else
			{
				gameObject.SetActive(true);
				gameObject.transform.position = slotTransform.position;
			}
		}

		protected override void OnMapObjectInited()
		{
			base.OnMapObjectInited();
			// Zone effects are attached before listeners hear that the map object is ready.
			RefreshMapZoneEffects();
			MapObjectInited?.Invoke(this);
		}

		protected override void InitMenu()
		{
			base.InitMenu();
			if (_menuManager != null)
			{
				ShowHealthBar();
				// Stats come through the overridable GetObjectStats, so subclasses can change what
				// the menu shows.
				var viewBattleStats = GetObjectStats();
				_menuManager.SetupLabels(GetObjectNameText(), GetObjectLevelText(), GetObjectFusionCount(), GetObjectBonusTexts(), GetButtonsText(), viewBattleStats.Stats, viewBattleStats.Effects);
			}
		}

		protected virtual string GetButtonsText() => null;

		protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
		{
		}

        /// <summary>
        /// Destroyed items use their destroyed prefab instead of the normal one.
        /// </summary>
        protected string GetCurrentPrefabId() =>
	        Model.DamageStateProxy.IsDestroyed ? _model.GetDestroyedPrefabId() : _model.GetPrefabId();

		private void UpdatePrefab()
		{
			string prefabId = GetCurrentPrefabId();
			// The object is rebuilt only when the prefab id changes. An empty id keeps the current
			// object, but the extra prefab is still updated.
			if (_currentPrefabId == prefabId)
				return;

			if (!string.IsNullOrEmpty(prefabId))
			{
				_currentPrefabId = prefabId;
				CreateObject(prefabId);
			}

			UpdateExtraPrefab(_model.GetExtraPrefabId());
		}

		public override void SwitchState(bool clear = false)
		{
			_moveable = false;
			base.SwitchState(clear);

			if (IsThisSelected)
			{
				if (_menuManager != null)
				{
					_menuManager.RemoveHealthProgressBar();
				}
				// An item that provides a zone effect highlights all of the effect's target items
				// on the map.
				if (_model.HasProvidedMapZoneEffect)
				{
					HashSet<int> ids = DataCenter.MapModel.GetEffectsTargets(_model);
					DataCenter.MapView.ShowZoneEffect(ids);
				}
				// Tints the item when it is itself inside a zone effect.
				SetZoneEffectVisible(_model.GetAffectedMapZoneEffects(false).HasEffects);

				List<HeroEffectSource> effects = DataCenter.MapModel.HeroEffectManager.GetHeroEffects(_model);
				AddBoostedEffect(effects);
			}
			else
			{
				// Deselecting restores the health bar, hides the zone highlight and clears the
				// hero tint.
				ShowHealthBar();
				DataCenter.MapView.HideZoneEffect();
				RemoveBoostedEffect();
			}
		}

		public void RefreshMapZoneEffects()
		{
			IEnumerable<LocationEffectType> effectTypes = _model.GetAffectedMapZoneEffects().GetEffectTypes();
			foreach (LocationEffectType type in effectTypes)
			{
				// Effects are created asynchronously. Attachable ones are attached to this item's
				// view data when they are ready.
				DataCenter.MapView.CreateLocationEffect(type).Then(effect =>
				{
					if (effect is IAttachableEffect attachableEffect)
					{
						attachableEffect.Attach(ViewData);
					}
				});
			}
		}

		private void ShowHealthBar()
		{
			if (_menuManager != null)
			{
				if (Model.DamageStateProxy.IsDamaged)
					_menuManager.AddHealthProgressBar(Model.DamageStateProxy);
			}
		}

		protected override void OnDispose()
		{
            // Detaches from the model's coordinate updates added in Init.
            _model.CoordsChanged -= OnCoordsChanged;
            MapObjectInited = null;
			base.OnDispose();
		}

		public void AddBoostedEffect(List<HeroEffectSource> heroes)
		{
            _boostingHeroes = heroes;
			UpdateBoostEffect();
		}

		public void RemoveBoostedEffect()
		{
			_boostingHeroes = new List<HeroEffectSource>();
			UpdateBoostEffect();
		}

		public virtual void SetZoneEffectVisible(bool visible)
		{
			_zoneEffectVisible = visible;
			UpdateBoostEffect();
		}

		protected virtual void UpdateBoostEffect()
		{

			// Without a render helper there is nothing to tint.
			if (_renderHelper == null)
				return;

			// The tint is on when any hero boosts the item or the zone flag is set.
			bool useExtraMaterial = _boostingHeroes.Count > 0 || _zoneEffectVisible;
			_renderHelper.UseExtraMaterial(GetBoostMaterial(), useExtraMaterial);
		}

        protected string GetObjectNameText() =>
            _model.GetObjectNameText();

        protected string GetObjectImage() =>
            _model.GetObjectImage();

        protected virtual string GetObjectLevelText() =>
            _model.GetObjectLevelText();

        protected virtual int? GetObjectFusionCount() =>
            _model.GetObjectFusionCount();

        protected virtual List<string> GetObjectBonusTexts() =>
            _model.GetObjectBonusTexts();
        
		public Material GetBoostMaterial()
		{
			// Runs on every tint update, even when turning the tint off. So any item with a render
			// helper needs LocationMapItemSettings with a boosted material, or this throws.
			LocationMapItemSettings settings = GetComponent<LocationMapItemSettings>();
			if (settings == null)
			{
				throw new NullReferenceException("MapItemPreview :: " + GetType() + " requires LocationMapItemSettings");
			}

			Material mat = settings.BoostedMaterial;
			if (mat == null)
			{
				throw new NullReferenceException("MapItemPreview :: " + GetType() + " LocationMapItemSettings.BoostedMaterial is null.");
			}

			return mat;
		}
	}
}
