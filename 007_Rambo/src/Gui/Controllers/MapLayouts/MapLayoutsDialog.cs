/*
 * Drives the map layouts dialog. Init builds a slot cursor over the visible slot count, sets up
 * the slot buttons and previews the current slot on the map view. Every move of the cursor (Next,
 * Prev, a button press or a finished save) runs ShowLayout, which picks one of four view states
 * and sets invalidLayout, the flag Apply checks before it offers to load. Init must run first,
 * because every other method reads cycleCounter. OnClose undoes what Init changed: it turns fog
 * back on, discards the preview and restores the main GUI.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Gui;
using Rambo.Tutorial;
using Rambo.Utils.GuiEffect;
using Rambo.Views.Common;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.MapLayouts
{
	[Resource("Gui/MapLayoutsDialog")]
	public class MapLayoutsDialog : GuiController
	{
		public void Init()
		{
			cycleCounter = new CycleCounter(CalculateNumberOfVisibleSlots(), 0);
			Dictionary<int, int> slotUnlocksMap = new Dictionary<int, int>();
			int numOfSlots = 0;
			int buildingsCount = 0;
			// For each of the SLOTS_COUNT slots, this finds the lowest value passed to
			// GetNumOfSlotsOnHqLevel whose result reaches i + 1 and stores one more than it. The
			// value carries over between slots, so the search only moves forward. Example: results
			// 1, 1, 2 for arguments 1, 2, 3 give slot 0 the value 2 and slot 1 the value 4.
			for (int i = 0; i < Rambo.Gui.Controllers.MapLayouts.MapLayoutsDialog.SLOTS_COUNT; i++)
			{
				while (buildingsCount < i + 1)
				{
					numOfSlots++;
					buildingsCount = this._logic.Queries.MapLayout.GetNumOfSlotsOnHqLevel(numOfSlots);
				}
				slotUnlocksMap[i] = numOfSlots + 1;
			}
			this.buttons.Init(CalculateNumberOfVisibleSlots(), this._logic.Queries.MapLayout.GetTakenSlots(), slotUnlocksMap, delegate(int slotId)
			{
				this.SetSlotId(slotId);
			});
			this.ShowLayout(this.cycleCounter.Current());
			// The camera is fixed on a set point and distance for the preview, and fog stays off
			// until OnClose turns it back on.
			CameraManager.Instance.SetLookPoint(new Vector3(6.3f, 0f, 2.1f));
			CameraManager.Instance.ActiveGameCamera.GodSetCameraDistance(126f);
			RenderSettings.fog = false;
		}

		public override bool IsCanvasRequired()
		{
			return true;
		}

		private void SetSlotId(int slotId)
		{
			this.cycleCounter.Set(slotId);
			this.ShowLayout(this.cycleCounter.Current());
		}

		public void Next()
		{
			this.ShowLayout(this.cycleCounter.Next());
		}

		public void Prev()
		{
			this.ShowLayout(this.cycleCounter.Prev());
		}

		private void ShowLayout(int slot)
		{
			// The checks run in order. An empty slot comes first. Next is a stored layout that
			// cannot be merged with the current map, which raises an alert and marks the slot
			// invalid. Then comes a layout equal to the current one, and otherwise the merged
			// layout is previewed.
			if (this._logic.MapLayoutQuerires.isSlotEmpty(slot))
			{
				this.SwitchToEmptySlotLayout();
				this.title.text = "mapLayouts_slot_empty".Localize();
				this._dataCenter.MapView.SetEmptyLayoutPreview();
			}
			else
			{
				// Titles are one-based, so slot index 2 shows the prefix followed by 3.
				this.title.text = "mapLayouts_slot_prefix".Localize() + " " + (slot + 1);
				object mergedLayout = this._logic.MapLayoutQuerires.getMergedLayout(this._logic.MapLayoutQuerires.getSlotLayout(slot));
				if (mergedLayout == null)
				{
					this._guiManager.ShowAlert("mapLayouts_lack_of_space".Localize());
					this._dataCenter.MapView.SetEmptyLayoutPreview();
					this.SwitchToInvalidSlotLayout();
				}
				else if (this._logic.MapLayoutQuerires.isCurrentLayoutEqualToSlot(slot))
				{
					this._dataCenter.MapView.SetCurrentLayoutPreview();
					this.SwitchToEqualSlotLayout();
				}
				else
				{
					this._dataCenter.MapView.SetLayoutPreview(new MapLayout(mergedLayout));
					this.SwitchToTakenSlotLayout();
				}
			}
			this.buttons.SetSelected(slot);
			MapItemBase.ClearSelection();
		}

		public void Overwrite()
		{
			MapItemBase.ClearSelection();
			SimpleDialog simpleDialog = this._guiManager.ShowDialog<SimpleDialog>(true, false, null, null);
			simpleDialog.InitYesNoDialog("mapLayouts_overwrite_confirm_title".Localize(), "mapLayouts_overwrite_confirm_text".Localize(), "mapLayouts_overwrite_confirm_ok".Localize(), "mapLayouts_overwrite_confirm_cancel".Localize());
			// The save runs only if the player confirms.
			simpleDialog.OnYesCallback += delegate()
			{
				this.Save();
			};
		}

		public void Save()
		{
			// The view is refreshed in the command's callback, so the taken-slot state is read
			// only after the save completes.
			this._logic.Commands.SaveLayout(this.cycleCounter.Current(), delegate()
			{
				this.ShowLayout(this.cycleCounter.Current());
				this.buttons.UpdateState(this._logic.Queries.MapLayout.GetTakenSlots());
				this.buttons.SetSelected(this.cycleCounter.Current());
			});
		}

		public void Apply()
		{
			// Repeats the alert ShowLayout gave, so a slot whose layout failed to merge cannot be
			// loaded.
			if (this.invalidLayout)
			{
				this._guiManager.ShowAlert("mapLayouts_lack_of_space".Localize());
				return;
			}
			SimpleDialog simpleDialog = this._guiManager.ShowDialog<SimpleDialog>(true, false, null, null);
			simpleDialog.InitYesNoDialog("mapLayouts_load_confirm_title".Localize(), "mapLayouts_load_confirm_text".Localize(), "mapLayouts_load_confirm_ok".Localize(), "mapLayouts_overwrite_confirm_cancel".Localize());
			simpleDialog.OnYesCallback += delegate()
			{
				// Close is the completion callback, so the dialog closes only after the load, and
				// OnClose then discards the preview.
				this._logic.Commands.LoadLayout(this.cycleCounter.Current(), new Action(this.Close));
			};
		}

		protected override void OnClose()
		{
			RenderSettings.fog = true;
			// The preview is discarded before the base close runs and before the main GUI is shown
			// again.
			this._dataCenter.MapView.DiscardLayoutPreview();
			base.OnClose();
			CameraManager.Instance.ActiveGameCamera.Zoom(0.3f);
			this._guiManager.ShowGui(this._dataCenter, null);
			MapItemBase.ClearSelection();
		}

		private void SwitchToEmptySlotLayout()
		{
			this.alreadyUsed.SetActive(false);
			this.invalidLayout = false;
			this.load.gameObject.SetActive(false);
			this.overwrite.gameObject.SetActive(false);
			this.save.gameObject.SetActive(true);
			this.emptySlotView.SetActive(true);
			this.takenSlotView.SetActive(false);
		}

		private void SwitchToLockedSlotLayout()
		{
			this.alreadyUsed.SetActive(false);
			this.invalidLayout = false;
			this.load.gameObject.SetActive(false);
			this.overwrite.gameObject.SetActive(false);
			this.save.gameObject.SetActive(false);
			this.emptySlotView.SetActive(true);
			this.takenSlotView.SetActive(false);
		}

		private void SwitchToTakenSlotLayout()
		{
			this.alreadyUsed.SetActive(false);
			this.load.gameObject.SetActive(true);
			// Clears any desaturation left on the load button by an earlier invalid slot.
			GuiEffect.Reset(this.load.gameObject, this);
			this.invalidLayout = false;
			this.overwrite.gameObject.SetActive(true);
			this.save.gameObject.SetActive(false);
			this.emptySlotView.SetActive(false);
			this.takenSlotView.SetActive(true);
		}

		private void SwitchToEqualSlotLayout()
		{
			this.alreadyUsed.SetActive(true);
			this.load.gameObject.SetActive(false);
			// Load is hidden here, but its effect is still reset so a later state that shows it
			// starts without desaturation.
			GuiEffect.Reset(this.load.gameObject, this);
			this.invalidLayout = false;
			this.overwrite.gameObject.SetActive(false);
			this.save.gameObject.SetActive(false);
			this.emptySlotView.SetActive(false);
			this.takenSlotView.SetActive(true);
		}

		private void SwitchToInvalidSlotLayout()
		{
			this.alreadyUsed.SetActive(false);
			this.invalidLayout = true;
			// Load stays visible but desaturated. The invalidLayout flag set here makes Apply
			// refuse it.
			this.load.gameObject.SetActive(true);
			GuiEffect.Desaturate(this.load.gameObject, this, true, null);
			this.overwrite.gameObject.SetActive(true);
			this.save.gameObject.SetActive(false);
			this.emptySlotView.SetActive(false);
			this.takenSlotView.SetActive(true);
		}

		private int CalculateNumberOfVisibleSlots()
		{
			return this._logic.MapLayoutQuerires.getNumOfSlots();
		}

		public override bool OnAndroidBackButton()
		{
			this.Close();
			return true;
		}

		[SerializeField]
		private SpecialButton next;

		[SerializeField]
		private SpecialButton prev;

		[SerializeField]
		private SpecialButton save;

		[SerializeField]
		private SpecialButton overwrite;

		[SerializeField]
		private SpecialButton load;

		[SerializeField]
		private SpecialButton close;

		[SerializeField]
		private GameObject alreadyUsed;

		[SerializeField]
		private GameObject emptySlotView;

		[SerializeField]
		private GameObject takenSlotView;

		[SerializeField]
		private Text title;

		[SerializeField]
		private LayoutSlotButtonsView buttons;

		private CycleCounter cycleCounter;

		private bool invalidLayout;

		/// <summary>
		/// The number of slots the unlock map in Init is built for.
		/// </summary>
		public const int SLOTS_COUNT = 6;
	}
}
