/*
 * Runs a resource generator's map view: its collect button, its timed resource effect and
 * collection itself. Init, every model state change and every switch into a location state call
 * InitResourceEffect. That method cancels any pending tick and, while the generator is idle in a
 * location, schedules OnResourceCollectAvailable for when one unit has accrued since the state
 * started. That callback enables the collect button and schedules OnTickComplete for when
 * _fillPercent of capacity has accrued, which shows the resource effect and marks the generator
 * collectable. Tapping a collectable, unselected generator collects at once; otherwise the button
 * is enabled once at least one unit has accrued.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using System.Linq;
using System.Collections.Generic;
using Elravan.Audio;
using Elravan.Common;
using Elravan.Log;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Services;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Views.Behaviours;

namespace Rambo.Views
{
	public class ResGeneratorView : MapItemView<ResGeneratorModel>
	{
		/// <summary>
		/// Set by a tap-collect and never cleared here. Once true, each later effect schedule stays
		/// at least _minEffectDelay seconds past the current elapsed state time.
		/// </summary>
		private bool				_useMinDelay;
		private ITickEvent			_resourceEffectTick;
		private bool				_isCollectable;
		private string				_resType;

		[SerializeField]
		private int _minEffectDelay = 5;

		[SerializeField]
		private int _fillPercent = 1;
		
		public override void Init(IMapItemModel model, ITickScheduler tickScheduler, IDataCenter dataCenter, IGuiManager guiManager, bool swappable)
		{
			// GetButtonTypeByResource throws on an unknown or null type, so _resType is set before
			// anything maps it to a button.
			_resType = ((ResGeneratorModel) model).GetResType();

			base.Init(model, tickScheduler, dataCenter, guiManager, swappable);

			InitResourceEffect();

			model.StateChanged += OnModelStateChanged;
			// The home base's views are made while it loads: once it shows, the collect button and the
			// collect timers the location's state allows are set up.
			GameStateManager.GameStateChanged += OnGameStateChanged;
		}

		private void OnGameStateChanged(GameState state)
		{
			if (GameStateTools.IsLocation(state))
			{
				InitMenuButtons();
				InitResourceEffect();
			}
		}

		protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
		{
			base.AddMenuButtons(buttons);
			// No collect button outside a location, or while the generator is building or
			// upgrading.
			if(GameStateTools.IsLocation(GameStateManager.GameState) && _model.State.stateId != "building" && _model.State.stateId != "upgrade")
			{
				buttons.Add(GetButtonTypeByResource(_resType), OnClicked);
			}
		}

		protected override void OnDispose()
		{
			if(_resourceEffectTick != null)
			{
				_resourceEffectTick.Dispose();
				_resourceEffectTick = null;
			}

			_model.StateChanged -= OnModelStateChanged;
			GameStateManager.GameStateChanged -= OnGameStateChanged;
			
			base.OnDispose();
		}
		
		private CanvasButtonType GetButtonTypeByResource(string resourceType)
		{
			switch (resourceType)
			{
				case "product":
				{
					return CanvasButtonType.CollectProduct;
				}
				case "bucks":
				{
					return CanvasButtonType.CollectBucks;
				}
				case "wood":
				{
					return CanvasButtonType.CollectWood;
				}
				case "iron":
				{
					return CanvasButtonType.CollectIron;
				}
				case "stone":
				{
					return CanvasButtonType.CollectStone;
				}
				default:
				{
					throw new Exception(resourceType + " is not a resource");
				}
			}
		}

		protected override void OnMapObjectInited()
		{
			base.OnMapObjectInited();
			EnableCanvasButton(GetButtonTypeByResource(_resType), false);
		}

		private void InitResourceEffect()
		{
			if(_resourceEffectTick != null)
			{
				_resourceEffectTick.Dispose();
				_resourceEffectTick = null;
			}

			DestroyEffect(EffectType.Resource);

			_isCollectable = false;

			EnableCanvasButton(GetButtonTypeByResource(_resType), false);

			if(_model.State.stateId == "idle" && GameStateTools.IsLocation(GameStateManager.GameState))
			{
				// Time for one unit to accrue: a max rate of 1200 gives 3600000 / 1200 = 3000
				// after the state start. This is integer division, so a max rate of zero throws.
				long _effectsStartDelay = (3600000/ _model.GetMaxRate());
				_resourceEffectTick = _tickScheduler.AddAt(_model.State.startTime + _effectsStartDelay , OnResourceCollectAvailable);
			}
		}

		private void OnModelStateChanged(int obj)
		{
			// Inside this branch IsThisSelected is true, so a selected generator that goes idle
			// has its looped selected sound unmuted.
			if (_model.State.stateId == "idle" && IsThisSelected && this.ViewData != null)
			{
				this.ViewData.BattleAudio.SetMuteLoopedSelectedSound(!IsThisSelected);
			}

			InitResourceEffect();
		}

		private void OnResourceCollectAvailable()
		{
			_resourceEffectTick.Dispose();
			EnableCanvasButton(GetButtonTypeByResource(_resType),true);
			// Time to fill from empty: capacity 600 at rate 1200 gives 3600000 * 600 / 1200 =
			// 1800000, and with _fillPercent 1 the effect is due at 18000.
			long duration = 3600000L * _model.GetMaxCapacity() / _model.GetMaxRate();
			long effectDelay = duration * _fillPercent / 100;

			if (_useMinDelay)
			{
				effectDelay = Math.Max(effectDelay, _model.GetElapsedStateTime() + _minEffectDelay * 1000);
			}
			
			_resourceEffectTick = _tickScheduler.AddAt(_model.State.startTime + effectDelay, OnTickComplete);
		}

		private void Collect()
		{
			if(UiLockController.Locked)
			{
				return;
			}

			// Only the first capacity entry's resource is used, both to measure the gain and to
			// find the matching storage. prevValue lets the GUI effect show the amount gained.
			var prevPair = _model.LevelDef.capacity.First();
			bool storageWasFilled = _model.IsStorageFilled();
			int prevValue = DataCenter.PlayerModel.GetResource(prevPair.Key);
			_model.Collect(delegate(bool gemReceived)
			{
				if (!gemReceived)
				{
					return;
				}
				new GemReceivedEffect(DataCenter, _guiManager).Play(this);
			});
			// A collect from full storage gets no grab effects. Instead, storages for the resource
			// are highlighted for 3 seconds and an alert names the storage, worded by whether one
			// is built.
			if (storageWasFilled)
			{
				var storageDef = DataCenter.MapModel.GetStorageDefByResource(prevPair.Key);
				string storageName = storageDef.Value != null ? storageDef.Value.name : null;
				var storageView = DataCenter.MapModel.IsDefExist(storageDef.Key) ? "resource_storage_filled" : "resource_storage_unbuilt";

				DataCenter.MapView.SetHighlightOfAllItemsWithCertainDef<ResourceStorageView>(storageDef.Key, 3f);
				if (!string.IsNullOrEmpty(storageView) && !string.IsNullOrEmpty(storageName))
				{
					_guiManager.ShowAlert(storageView.Localize(storageName.Localize()));
				}
			}
			else
			{
				CreateEffect(EffectType.GrabResource);
				CreateEffect(EffectType.GrabResourceGui, delegate(GameObject go)
				{
					ResourceEffectsController.PlayGrabResourceGuiEffect(_guiManager, go, _resType, DataCenter.PlayerModel.GetResource(prevPair.Key) - prevValue);
				});
			}

			PlaySound(AudioLibrary.CollectResources);
		}
		
		private void OnTickComplete()
		{
			_resourceEffectTick.Dispose();

			CreateEffect(EffectType.Resource);
			_isCollectable = true;
		}

		private void OnClicked()
		{
			Collect();
		}

		public override void SwitchState(bool clear=false)
		{
			if(_isCollectable && !IsThisSelected)
			{
				_useMinDelay = true;
				Collect();
			}
			else
			{
				base.SwitchState(false);
				float elapsedTime = _model.GetElapsedStateTime();
				// Whole units accrued: rate 1200 and 6000 elapsed give floor(1200 * 6000 /
				// 3600000) = 2, so the button is enabled.
				int income = Mathf.FloorToInt(_model.GetMaxRate() * elapsedTime / 3600000f);
				EnableCanvasButton(GetButtonTypeByResource(_resType), income > 0);
			}
		}
	}
}
