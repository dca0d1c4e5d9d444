/*
 * Places one pickup per unused clan-war resource, and only in the player's own carrier state.
 * TryRunTransport gathers the resources, sorts them with the player resource comparer and removes
 * duplicates. It clears the old transports when all are collected, then adds each pickup already
 * parked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rambo.Common;
using Rambo.Data;
using Rambo.Models;
using Rambo.Views.Common;
using Rambo.Services.ViewServices;

namespace Rambo.Views.Transport
{
	public class ClanPickupsDeliveryController : TransportDeliveyController
	{
		public ClanPickupsDeliveryController(Rambo.Views.Behaviours.EffectsController effectsController) : base(effectsController)
		{
		}

		protected IEnumerable<IEnumerable<string>> TributeResources
		{
			get 
			{
				var unusedResources = DataCenter.ClanManager.GetClanWarUnusedResources();
				if (unusedResources != null)
				return unusedResources.GetData().Keys.Select(res => new string[] { res });
				return new List<IEnumerable<string>>();
			}
		}
		
		protected IEnumerable<IEnumerable<string>> GetSortedTribute() 
		{
			var tribute = TributeResources;

			return tribute.OrderBy(l => l.First(), Comparers.PlayerResources);
		}

		protected override TransportPath GetPath()
		{
			return DataCenter.LocationView.GetTransportPath<PickupsPath>();
		}

		public override void TryRunTransport()
		{
			if (!GameStateTools.IsOurCarrier (GameStateManager.GameState))
			{
				return;
			}

			IEnumerable<string> tributeResources = GetSortedTribute().SelectMany(l => l).Distinct();
			if (!tributeResources.Any())
			{
				return;
			}

			if (IsAllTransportCollected)
			{
				ClearAllTransport();
			}

			foreach (string resType in tributeResources)
			{
				string prefabName = "RegularPickup";
				AddResourcePickup(resType, true, prefabName);
			}
		}

		protected void AddResourcePickup(string resType, bool instantly, string prefabName)
		{
			// Skips any resource an existing transport already carries, so repeated calls don't
			// duplicate pickups.
			if (IsTransportViewModelExists(m => m.ContainsResource(resType)))
			{
				return;
			}
			
			var viewModel = CreateViewModel<TruckViewModel>();
			viewModel.Init(resType);

			AddTransport<PickupView>(instantly, prefabName, viewModel);
		}
	}
}
