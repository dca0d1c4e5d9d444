/*
 * Drives a training ground on the map: its menu buttons, its hire tooltip, the hero container view
 * and the squad's unit models. When the map object is initialized, a TrainingGroundHeroView is
 * created under its "HeroPlace" child and kept in step with the model's hero id. Unit visuals load
 * through a task queue: one task fetches the unit prefab, another instantiates the placement, and
 * the queue's completion handler fills the placement with units. UnitsChanged events from the
 * model repeat this through UpdateUnits, which reloads only when the unit type or prefab differs.
 */
using Elravan.Common;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Elravan.Resources;

namespace Rambo.Views
{
    public class TrainingGroundView : MapItemView<TrainingGroundModel>
    {
        private const string HeroViewPrefabName = "Common/TrainingGroundHeroContainer";
        /// <summary>
        /// Holds the unit prefab and placement loading tasks; StopLoadingUnits halts and empties it
        /// before a reload and on dispose.
        /// </summary>
        private readonly TaskQueue<AssetLoadingTask> _unitLoadingQueue = new TaskQueue<AssetLoadingTask>(2, TaskQueueMode.BreakOnError);

        /// <summary>
        /// Unit def id last shown, which UpdateUnits compares to decide whether to reload; null
        /// when the squad has no units.
        /// </summary>
        private string _currentUnitDefId;

        /// <summary>
        /// Unit prefab from the last load; UpdateUnits compares its name with the provider's
        /// PrefabId.
        /// </summary>
        private UnityEngine.Object _unitPrefab;

        private UnitPlacement _placement;

        private TrainingGroundHeroView _heroView;

        public bool HasHero
        {
            get
            {
                return this._model.Hero != null;
            }
        }

        public Transform HeroPlace
        {
            get
            {
                return this._heroView.transform;
            }
        }

        public int BuildingId
        {
            get
            {
                return this._model.ItemId;
            }
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            base.AddMenuButtons(buttons);
            // Buying units is offered only in the "idle" and "training" states.
            if (this._model.State.stateId == "idle" || this._model.State.stateId == "training")
            {
                buttons.Add(CanvasButtonType.BuyUnits, new UnityAction(this.OnBuyUnits));
            }
        }

        public override void Init(IMapItemModel model, ITickScheduler tickScheduler, IDataCenter dataCenter, IGuiManager guiManager, bool swappable)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable);
            this.DataCenter.Data.self.tutorialStageChanged += this.OnTutorStateChanged;
            // Both subscriptions are removed in OnDispose.
            this._unitLoadingQueue.Complete += this.OnUnitLoadingComplete;
        }

        private void OnTutorStateChanged(string a)
        {
            this.UpdateHireTooltip();
        }

        protected override void InitModelState()
        {
            // The units menu is made visible before the base state setup runs.
            this._guiManager.TryGet<ScreenLocal>(delegate(ScreenLocal screen)
            {
                screen.TrySetUnitsMenuVisible(true);
            });
            base.InitModelState();
            this.UpdateHireTooltip();
        }

        /// <summary>
        /// A previous hero view is destroyed when the map object is replaced, so OnMapObjectInited
        /// builds a new one under the new object's HeroPlace.
        /// </summary>
        protected override void OnMapObjectInstantiated()
        {
            if (this._heroView != null)
            {
                UnityEngine.Object.Destroy(this._heroView.gameObject);
                this._heroView = null;
            }
        }

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();
            if (this._mapObject != null)
            {
                // The hero view is created only when the map object has a "HeroPlace" child.
                if (this._heroView == null)
                {
                    Transform transform = this._mapObject.transform.Find("HeroPlace");
                    if (transform != null)
                    {
                        var res = Elravan.Resources.ResourceStorage.Instance.Get<GameObject>("Common/TrainingGroundHeroContainer");

                        this._heroView = res.Asset.InstantiateInParent<TrainingGroundHeroView>(transform, false);
                        this._heroView.Init(this._model.ItemId, this, base.GetComponent<CommonMapItemSettings>(), this.DataCenter, this._guiManager);
                        this._heroView.InitViewWrapper();
                    }
                }
                // A forced update clears any loaded units and loads them again for this map
                // object.
                this.UpdateUnits(true);
                // Removing before adding keeps a single subscription when this runs more than
                // once.
                this._model.UnitsChanged -= this.OnUnitsChanged;
                this._model.UnitsChanged += this.OnUnitsChanged;
            }
        }

        private void ClearCurrentUnits()
        {
            if (this._placement != null)
            {
                UnityEngine.Object.Destroy(this._placement.gameObject);
                this._placement = null;
            }
        }

		private void StopLoadingUnits()
		{
			this._unitLoadingQueue.StopImmediately();
			this._unitLoadingQueue.Clear();
		}

		private void OnUnitsChanged()
		{
			// The timer bar is refreshed only while the ground is training.
			if (this._model.State.stateId == "training")
			{
				base.UpdateTimeProgressBar();
			}
			this.UpdateSpeedUpCost();
			this.UpdateUnits(false);
		}

        /// <summary>
        /// Updates the tooltip and the hero id, then either adjusts unit counts or reloads the unit
        /// visuals.
        /// </summary>
        private void UpdateUnits(bool force)
        {
            this.UpdateHireTooltip();
            if (this._heroView != null)
            {
                this._heroView.HeroId = this._model.HeroId;
            }
            UnitDefInfoProvider newUnitDefInfoProvider = this._model.GetNewUnitDefInfoProvider();
            // True when the unit type is the same and either no provider exists or the loaded
            // prefab's name equals the provider's PrefabId. For example, the same def id with a
            // different PrefabId gives false and triggers a reload.
            bool unitsUnchanged = this._model.UnitDefId == this._currentUnitDefId && (newUnitDefInfoProvider == null || (this._unitPrefab != null && this._unitPrefab.name == newUnitDefInfoProvider.PrefabId));
            if (force || !unitsUnchanged)
            {
                this.StopLoadingUnits();
                this.ClearCurrentUnits();
            }
            if (this._model.UnitDefId == null)
            {
                this._currentUnitDefId = null;
                return;
            }
            this._currentUnitDefId = this._model.UnitDefId;
            // When the units are unchanged, they only get a new count and capacity.
            if (!force && unitsUnchanged)
            {
                if (this._unitLoadingQueue.IsRunning)
                {
                    // Drop new updates until async task is complete
                    return;
                }

                this._placement.SetUnitCount(this._model.CalculateUnitCount(), this._model.CalculateUnitCapacity());
            }
            else
            {
                if (newUnitDefInfoProvider == null)
                {
                    this._currentUnitDefId = null;
                    return;
                }
                // The unit prefab task is queued first and stores _unitPrefab; the placement task
                // is queued second and instantiates the placement.
                var loadTask = new AssetLoadingTask(ResourceStorage.Instance.Get<UnityEngine.Object>(newUnitDefInfoProvider.PrefabId));
                loadTask.Complete += task =>
                    {
                        this._unitPrefab = task.Asset;
                    };
                this._unitLoadingQueue.Add(loadTask);

                var loadPlacementTask = new AssetLoadingTask(ResourceStorage.Instance.Get<UnityEngine.Object>(newUnitDefInfoProvider.PlacementPrefabId));
                loadPlacementTask.Complete += this.OnUnitPlacementLoaded;
                this._unitLoadingQueue.Add(loadPlacementTask);

                this._unitLoadingQueue.Start();
            }
        }

		private void OnUnitPlacementLoaded(AssetLoadingTask task)
		{
			// The placement is parented to the map object at its local origin.
			this._placement = ((GameObject)UnityEngine.Object.Instantiate(task.Asset)).GetComponent<UnitPlacement>();
			this._placement.transform.parent = this._mapObject.transform;
			this._placement.transform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// Fills the placement with the loaded unit prefab and the model's current count and
		/// capacity; it uses both _placement and _unitPrefab, which the two tasks set.
		/// </summary>
		private void OnUnitLoadingComplete(AssetLoadingTask task)
		{
			this._placement.Init((GameObject)this._unitPrefab, this._model.CalculateUnitCount(), this._model.CalculateUnitCapacity());
		}

		private void OnBuyUnits()
		{
			this._guiManager.ShowDialog<TrainingDialog>(true, false, null, null).Init(this._model.ItemId);
		}
		
		protected override void OnDispose()
		{
			this._model.UnitsChanged -= this.OnUnitsChanged;
			this._unitLoadingQueue.Complete -= this.OnUnitLoadingComplete;
			this.DataCenter.Data.self.tutorialStageChanged -= this.OnTutorStateChanged;
			this.StopLoadingUnits();
			base.OnDispose();
		}

		public override void SwitchState(bool clear = false)
		{
			base.SwitchState(clear);
			this._guiManager.TryGet<ScreenLocal>(delegate(ScreenLocal screen)
			{
				screen.TrySetUnitsMenuVisible(this.IsThisSelected);
			});
			this.UpdateHireTooltip();
		}

		/// <summary>
		/// Hides the tooltip during any tutorial stage, outside the "idle" state, or while the view
		/// is selected. Otherwise it shows the strengthen hint when the squad has no units or has
		/// free space.
		/// </summary>
		private void UpdateHireTooltip()
		{
			if (this._menuManager == null)
			{
				return;
			}
			bool inTutorial = this.DataCenter.Data.self.tutorialStage != null;
			if (inTutorial || this._model.State.stateId != "idle" || this.IsThisSelected)
			{
				this._menuManager.HideTooltip();
				return;
			}
			bool showHint;
			if (this._model.UnitDefId == null)
			{
				showHint = true;
			}
			else
			{
				// For example, a free space of 3 shows the hint and 0 hides it.
				showHint = (this._model.EmptyUnitFreeSpace() > 0);
			}
			if (showHint)
			{
				this._menuManager.ShowTooltip("squad_strengthen_button".Localize());
				return;
			}
			this._menuManager.HideTooltip();
		}
    }
}
