/*
 * Takes the player from the current dialog to the view for a map building. GoTo finds the first
 * map item of the given model type and closes the current dialog if it is open. It then moves the
 * camera to an item still being built, opens the target view for a finished item, or opens the
 * player market when no item exists. The two wrappers pass callbacks that initialize whichever
 * view opened: the guerilla market or the workshop when the item exists, or the market on its
 * support tab otherwise.
 */
using System.Linq;
using Elravan.Gui;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using static Rambo.Gui.Controllers.WorkshopDialog;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Elravan.Locale;

public static class TransitHandler
{
	/// <summary>
	/// The three outcomes of GoTo; the market is the default and applies when no matching item is
	/// found.
	/// </summary>
	private enum ModalCallbackType
	{
		MoveCamera,
		OpenTargetDialog,
		ScreenPlayerMarket
	}

	public static void GoToGuerillaFacility<TCurrentDialog>(IDataCenter dataCenter, IGuiManager guiManager)
		where TCurrentDialog : GuiController
	{
		IMapItemModel facilityModel = null;
		GoTo<TCurrentDialog, ScreenGuerillaMarket, GuerillaFacilityModel>(dataCenter, guiManager, out facilityModel,
			gui =>
			{
				// Receives null after a camera move, so nothing is initialized then; a market
				// screen falls to the else branch.
				if (gui != null)
				{
					if (gui is ScreenGuerillaMarket && facilityModel is GuerillaFacilityModel)
					{
						(gui as ScreenGuerillaMarket).Init(MarketType.GuerillaSupport);
					}
					else
					{
						(gui as ScreenPlayerMarket).Init(MarketType.Support, "guerillaFacility");
					}
				}
			}, "wait_for_transient_market_built", DisplayMode.Screen);
	}

	public static void GoToWorkshop<TCurrentDialog>(IDataCenter dataCenter, IGuiManager guiManager,
		string targetConsumableDefId, WorkshopTabs tabIndex = WorkshopTabs.Craft,
		HeroAbilitySlotTransitData transitAbilityData = null)
		where TCurrentDialog : class, IGuiView
	{
		IMapItemModel workshopModel = null;
		GoTo<TCurrentDialog, WorkshopDialog, WorkshopModel>(dataCenter, guiManager, out workshopModel,
			gui =>
			{
				if (gui != null)
				{
					if (gui is WorkshopDialog && workshopModel is WorkshopModel)
					{
						// Ability transit data, when given, takes precedence over the consumable
						// id and tab.
						if (transitAbilityData != null)
						{
							(gui as WorkshopDialog).Init((workshopModel as WorkshopModel), transitAbilityData);
						}
						else
						{
							(gui as WorkshopDialog).Init((workshopModel as WorkshopModel), targetConsumableDefId, tabIndex);
						}
					}
					else
					{
						(gui as ScreenPlayerMarket).Init(MarketType.Support, "workshop");
					}
				}
			}, "wait_for_workshop_built", DisplayMode.DialogAddFront);
	}

	/// <summary>
	/// foundItemModel is assigned before modalCallback runs, so the wrappers' callbacks see the
	/// found model through the variable they captured.
	/// </summary>
	public static void GoTo<TCurrentDialog, TTargetDialog, TModel>(IDataCenter dataCenter, IGuiManager guiManager,
		out IMapItemModel foundItemModel, System.Action<IGuiView> callback = null, string mapItemIsBuildingLocaleKey = null,
		DisplayMode mode = DisplayMode.DialogAddFront)
		where TCurrentDialog : class, IGuiView
		where TTargetDialog : class, IGuiView
		where TModel : class, IMapItemModel
	{
		TModel itemModel = dataCenter.MapModel.GetMapItems<TModel>().FirstOrDefault();
		ModalCallbackType modalCallbackType = ModalCallbackType.ScreenPlayerMarket;

		System.Action<ModalCallbackType> modalCallback = modalCallbackTypeValue =>
		{
			IGuiView view = null;
			// The current dialog is closed before every outcome, including the camera move.
			guiManager.TryGet<TCurrentDialog>(screen => { screen.Close(); });
			switch (modalCallbackTypeValue)
			{
				case ModalCallbackType.MoveCamera:
					CameraManager.Instance.MoveCameraAnimated(itemModel.Coords.Vector2ToVector3(), 0.4f, true);
					break;
				case ModalCallbackType.OpenTargetDialog:
					view = (TTargetDialog) guiManager.Show(typeof(TTargetDialog), mode: mode);
					break;
				default:
					view = guiManager.ShowScreen<ScreenPlayerMarket>();
					break;
			}

			if (callback != null)
			{
				callback(view);
			}
		};

		if (itemModel != null)
		{
			// An item still being built gets an animated camera move, plus an alert only when a
			// key is given. For example, the workshop wrapper passes "wait_for_workshop_built", so
			// a workshop under construction shows that alert.
			if (itemModel.State.IsBuilding())
			{
				modalCallbackType = ModalCallbackType.MoveCamera;

				if (!string.IsNullOrEmpty(mapItemIsBuildingLocaleKey))
				{
					guiManager.ShowAlert(mapItemIsBuildingLocaleKey.Localize());
				}
			}
			else
			{
				modalCallbackType = ModalCallbackType.OpenTargetDialog;
			}
		}

		foundItemModel = itemModel;
		modalCallback(modalCallbackType);
	}
}
