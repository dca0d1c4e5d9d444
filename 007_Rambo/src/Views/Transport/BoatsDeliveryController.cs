/*
 * Spawns one boat that carries all dock tribute resources. The tribute list is refreshed either by
 * the ClanWarRewardGot event (subscribed in Init, removed in CleanUp) or from the player's dock
 * resources in TryRunTransport. GetTribute then acts only in the player's own location. It clears
 * the transports once all are collected, and creates a BoatView only if no boat view model exists
 * yet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rambo.Data;
using Rambo.Models;
using Rambo.Services.ViewServices;
using Rambo.Views.Common;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.Server;

namespace Rambo.Views.Transport
{
	class BoatsDeliveryController : TransportDeliveyController
	{
		string[] _tributeResources = null;
		bool _rewardExist = false;

		/// <summary>
		/// All resources go into a single group, so they travel on one transport.
		/// </summary>
		protected IEnumerable<IEnumerable<string>> TributeResources
		{
			get
			{
				return new List<IEnumerable<string>>
				{
					_tributeResources
				};
			}
		}

		protected string PrefabName
		{
			get
			{
				// The prefab id comes from the level def of the first dock on the map.
				var levelDef = GetDockLevelDef();
				return levelDef.boatPrefabId;
			}
		}

		public BoatsDeliveryController(Rambo.Views.Behaviours.EffectsController effectsController) : base(effectsController)
		{
		}
		
		public void Init()
		{
			DataCenter.PlayerModel.ClanWarRewardGot += OnGotClanTribute;
		}

		lanvetor.rambo.defData.DockLevelDef GetDockLevelDef()
		{
			DockModel dockModel = DataCenter.MapModel.GetMapItems<DockModel>().FirstOrDefault();
			return dockModel.LevelDef;
		}

		protected override TransportPath GetPath()
		{
			return DataCenter.LocationView.GetTransportPath<BoatsPath>();
		}

		private void UpdateTributeResources(Dictionary<string, int> resources)
		{
			if (resources != null)
			{
				_rewardExist = resources.Count > 0;
				_tributeResources = resources.Keys.ToArray();
			}
			else
			{
				_rewardExist = false;
				_tributeResources = null;
			}
		}

		void OnGotClanTribute(Dictionary<string, int> resources)
		{
			// The boat appears already parked when tribute was known before this event, and sails
			// in otherwise.
			bool instantly = _tributeResources != null && _tributeResources.Length > 0;
			UpdateTributeResources(resources);
			if (resources == null)
			{
				return;
			}
				
			GetTribute(instantly);
		}

		protected void GetTribute(bool instantly)
		{
			if (!GameStateTools.IsOurLocation(GameStateManager.GameState))
			{
				return;
			}

			IEnumerable<IEnumerable<string>> tributeResources = GetSortedTribute();
			if (!tributeResources.Any ())
			{
				return;
			}

			// Collected transports are removed before a new boat is considered.
			if (IsAllTransportCollected)
			{
				ClearAllTransport();
			}

			if ( TributeResources.Any())
			{
				// At most one boat exists at a time, so new tribute that arrives while a boat is
				// present adds no second boat.
				var exist = IsTransportViewModelExists(vm => vm is BoatViewModel);
				if (!exist)
				{
					var viewModel = CreateViewModel<BoatViewModel>();
					AddTransport<BoatView>(instantly, PrefabName, viewModel);
				}
			}
		}

		IEnumerable<IEnumerable<string>> GetSortedTribute() 
		{
			return TributeResources.OrderBy(l => l.First(), Comparers.PlayerResources);
		}

		public override void TryRunTransport()
		{
			// Re-reads the dock resources and shows the boat already parked whenever a reward is
			// pending.
			UpdateTributeResources(DataCenter.PlayerModel.DockResources);
			if (!_rewardExist)
			{
				return;
			}
			GetTribute(true);
		}

		public override void CleanUp()
		{
			DataCenter.PlayerModel.ClanWarRewardGot -= OnGotClanTribute;
			base.CleanUp();
		}
	}
}
