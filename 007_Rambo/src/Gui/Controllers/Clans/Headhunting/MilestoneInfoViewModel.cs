/*
 * Backs the milestone info popup. It wraps the chosen chest index as tooltip parameters, reports
 * whether the popup should close, and forwards chest or clan changes to a single callback that the
 * view registers. Subscriptions are made in OnContainerSet and removed, along with the callback,
 * in OnDispose.
 */
using System;
using System.Linq;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
	public class MilestoneInfoViewModel : ViewModelBase
	{
		public MilestoneInfoViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		public int ChestIndex { get; set; }

		/// <summary>
		/// Builds a new instance on each read, carrying the current ChestIndex together with the
		/// services.
		/// </summary>
		public TooltipParameters TooltipParams => new TooltipParameters(ChestIndex, Use<ISharedLogic>(), Use<IDataCenter>());

		/// <summary>
		/// True when there is no clan or the model has no chest data at all.
		/// </summary>
		public bool NeedClose => Use<ISharedLogic>().Clan == null || !Use<IDataCenter>().HeadhuntingModel.GetChestsData().Any();

		private Action _dataChangedCallback;

		private void DoDataChanged()
		{
			if (_dataChangedCallback == null)
			{
				return;
			}

			// Only one callback is kept; setting another replaces it, and changes are ignored
			// while none is set.
			_dataChangedCallback();
		}

		public void SetDataChangedCallback(Action callback)
		{
			_dataChangedCallback = callback;
		}

		public override void OnContainerSet()
		{
			base.OnContainerSet();
			Use<IDataCenter>().HeadhuntingModel.ChestsChanged += ClanHeadhuntingOnChestsChanged;
			Use<ISharedLogic>().ClanChanged += OnClanChanged;
		}

		private void ClanHeadhuntingOnChestsChanged(DispatchingDictionary<int, ClanHeadhuntingChestDef, ClanHeadhuntingChestDef> data)
		{
			DoDataChanged();
		}

		private void OnClanChanged(ClanData clanData)
		{
			DoDataChanged();
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			_dataChangedCallback = null;
			Use<IDataCenter>().HeadhuntingModel.ChestsChanged -= ClanHeadhuntingOnChestsChanged;
			Use<ISharedLogic>().ClanChanged -= OnClanChanged;
		}

		public class TooltipParameters
		{
			public TooltipParameters(int chestId, ISharedLogic logic, IDataCenter dataCenter)
			{
				ChestId = chestId;
				Logic = logic;
				DataCenter = dataCenter;
			}

			public int ChestId { get; private set; }
			public ISharedLogic Logic { get; private set; }
			public IDataCenter DataCenter { get; private set; }
		}
	}
}
