/*
 * Builds preview views for map item models. The model's runtime type is looked up in a fixed
 * table, and the mapped view component is added to the given parent object. That view is
 * initialised with no tick scheduler and with swapping off, and the parent is then put on the
 * Interactive layer. Many model types share CommonItemPreview or DefenseMapItemPreview, while a
 * few get a view of their own.
 */
using System;
using System.Collections.Generic;
using Rambo.Models;
using Rambo.Models.ClanBase;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Views.Preview
{
	public class PreviewFactory : IMapItemViewFactory
	{
		private readonly IGuiManager _guiManager;
		private readonly IDataCenter _dataCenter;
		/// <summary>
		/// Keys are exact runtime types: lookup uses GetType, so a subclass of a listed model is
		/// not found. The initializer adds entries one by one, so listing a model type twice throws
		/// when the factory is constructed.
		/// </summary>
		private readonly Dictionary<Type, Type> _map = new Dictionary<Type, Type>
		{
			{ typeof(HeadquartersModel), typeof(HeadquartersPreview) },
			{ typeof(OutpostModel), typeof(CommonItemPreview) },
			{ typeof(ResGeneratorModel), typeof(CommonItemPreview) },
			{ typeof(CommandPostModel), typeof(CommonItemPreview) },
			{ typeof(ResStorageModel), typeof(CommonItemPreview) },
			{ typeof(TrainingGroundModel), typeof(TrainingGroundPreview) },
			{ typeof(SniperTowerModel), typeof(DefenseMapItemPreview) },
			{ typeof(BuildersBaseModel), typeof(CommonItemPreview) },
			{ typeof(HeroPlaceModel), typeof(HeroPlacePreview) },
			{ typeof(MercenaryCenterModel), typeof(CommonItemPreview) },
			{ typeof(AcademyModel), typeof(CommonItemPreview) },
			{ typeof(ObstacleModel), typeof(ObstaclePreview) },
			{ typeof(SafeBoxModel), typeof(CommonItemPreview) },
			{ typeof(MineModel), typeof(MinePreview) },
			{ typeof(RocketLauncherModel), typeof(DefenseMapItemPreview) },
			{ typeof(TimeTowerModel), typeof(DefenseMapItemPreview) },
			{ typeof(SupplyMapItemModel), typeof(CommonItemPreview) },
			{ typeof(FlameGunModel), typeof(DefenseMapItemPreview) },
			{ typeof(DockModel), typeof(CommonItemPreview) },
			{ typeof(DeployTransportModel), typeof(DeployTransportPreview) },
			{ typeof(ClanHeadquartersModel), typeof(CommonItemPreview) },
			{ typeof(ClanFactoryModel), typeof(CommonItemPreview) },
			{ typeof(ClanClubModel), typeof(CommonItemPreview) },
			{ typeof(ClanLockedAreaModel), typeof(CommonItemPreview) },
			{ typeof(AirportModel), typeof(CommonItemPreview) },
			{ typeof(BlackMarketModel), typeof(CommonItemPreview) },
			{ typeof(WorkshopModel), typeof(CommonItemPreview) },
			{ typeof(HiddenFlameGunModel), typeof(CommonItemPreview) },
			{ typeof(NeuroMachinegunModel), typeof(CommonItemPreview) },
			{ typeof(GuerillaFacilityModel), typeof(CommonItemPreview) },
			{ typeof(WeaponStorageModel), typeof(CommonItemPreview) },
			{ typeof(StatueMapItemModel), typeof(CommonItemPreview) },
			{ typeof(ShieldGeneratorModel), typeof(DefenseMapItemPreview) },
		};
			
		public PreviewFactory(IDataCenter dataCenter, IGuiManager guiManager)
		{
			_guiManager = guiManager;
			_dataCenter = dataCenter;
		}

		public IMapItemView Create(GameObject parent, IMapItemModel model)
		{
			Type displayableType = model.GetType();
			// An unmapped model type throws here, before any component is added to the parent.
			if (!_map.ContainsKey(displayableType))
			{
				throw new Exception(String.Format("No view type specified for {0}. Check OtherViewFactory", displayableType.Name));
			}

			Type viewType = _map[displayableType];
			IMapItemView navigationPanel = (IMapItemView)parent.AddComponent(viewType);
			navigationPanel.Init(model, null, _dataCenter, _guiManager, false);
			parent.layer = LayerMask.NameToLayer("Interactive");
			return navigationPanel;
		}
	}
}
