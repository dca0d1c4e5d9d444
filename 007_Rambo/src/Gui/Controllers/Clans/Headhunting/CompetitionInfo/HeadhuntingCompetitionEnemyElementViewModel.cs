/*
 * View model for a rival clan's entry, keyed by a clan id that may be null. Points and place come
 * from the headhunting model, while name and logo come from the rival clan data in shared logic
 * through GetFromInfo, which returns a default when the id is null or not found. Setting ClanId to
 * a new value re-raises points, progress, place and logo; assigning the same value does nothing.
 */
using System;
using Elravan.Common;
using Rambo.Clans;
using Rambo.Gui.Tooltips;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
	public class HeadhuntingCompetitionEnemyElementViewModel : HeadhuntingCompetitionElementViewModel
	{
		private string _clanId;
		
		public HeadhuntingCompetitionEnemyElementViewModel(IViewModelFactory factory) : base(factory) { }
		
		/// <summary>
		/// A null clan id yields 0 points, which RefreshProgress then positions like any other
		/// value.
		/// </summary>
		public override int Points => _clanId != null ? Use<IDataCenter>().HeadhuntingModel.GetPoints(_clanId) : 0;
		public string ClanId
		{
			get => _clanId;
			set
			{
				if (_clanId == value)
				{
					return;
				}

				_clanId = value;
				RefreshProgress();
				PropertyChanged(() => Place);
				PropertyChanged(() => PlaceIsVisible);
				PropertyChanged(() => CurrentClanLogoData);
			}
		}
		public string ClanName => GetFromInfo(info => info.name);
		public override int Place => Use<IDataCenter>().HeadhuntingModel.GetPlace(ClanId);
		
		public override ClanLogoData CurrentClanLogoData
		{
			get
			{
				ClanLogo clanIcon = (ClanLogo) GetFromInfo(info => info.logo);
				return new ClanLogoData(clanIcon, Use<ISharedLogic>().Defs.clan);
			}
		}
		
		/// <summary>
		/// Shared lookup for name and logo: a null id or an id missing from rivalClansData both
		/// return defaultValue.
		/// </summary>
		private T GetFromInfo<T>(Func<ClanInfo, T> selector, T defaultValue = default)
		{
			if (_clanId == null)
			{
				return defaultValue;
			}

			return Use<ISharedLogic>().Clan.headhunting.rivalClansData.TryGetValue(_clanId, out var clanInfo) 
				? selector(clanInfo) : defaultValue;
		}

		public void VisitClan()
		{
			if (_clanId == null)
			{
				return;
			}
			// Does nothing while no clan is set.
			GameStateManager.GoToCarrier(_clanId);
		}

		public IViewModel CreateClanTooltip()
		{
			// Created as a child view model and filled with the current id and name; the name is
			// null when the clan is not in the rival data.
			var vm = CreateChildViewModel<ClanTooltipContentViewModel>();
			vm.Initialize(ClanId, ClanName);
			return vm;
		}
	}
}
