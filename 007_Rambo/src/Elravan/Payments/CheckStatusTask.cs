/*
 * Asks the server to check the status of the pending payment and decides success from the game
 * state changes that follow. Start issues the CheckPaymentStatus command. Once the command starts,
 * the task listens for batch application, the purchased IAP counter, and hero, consumable and
 * chest changes. A change to the counter marks the purchase successful. The next applied batch
 * then ends the task: with Complete followed by starting the offer queue, or with Error if the
 * counter did not change. Item changes during the check go to the optional offer handler.
 */
using System;
using Elravan.Common;
using Elravan.Log;
using Rambo;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using lanvetor.rambo.defData;
using Elravan.Server;
using Rambo.Statistic;
using Rambo.Utils;

namespace Elravan.Payments
{
	public class CheckStatusTask : ICommonTask
	{
	    private readonly ISharedLogic _logic;
	    private readonly IDataProvider<StatePaymentData> _purchaseIdProvider;
		private readonly IOfferEventHandler _offerEventHandler;
		private ServerCommandTask _commandTask;
	    private bool _purchaseSuccessfull;
	    private string _currency;
	    private int _price;
		/// <summary>
		/// Snapshot of chest counts, used to compute how many chests each change added.
		/// </summary>
		private Dictionary<string, int> _chests = new Dictionary<string, int>();

		public CheckStatusTask (ISharedLogic logic, IDataProvider<StatePaymentData> purchaseIdProvider, IOfferEventHandler offerEventHandler, string currency, int price)
		{
			_logic = logic;
			_purchaseIdProvider = purchaseIdProvider;
			_offerEventHandler = offerEventHandler;
		    _currency = currency;
		    _price = price;
		}

		#region ICommonTask implementation

		public Action<ICommonTask> Complete { get; set; }

		public Action<ICommonTask> Error { get; set; }

		#endregion

		#region ITask implementation

		public void Start()
		{
			_commandTask = _logic.ServerCommands.CheckPaymentStatus (_purchaseIdProvider.Data.PendingPaymentId.ToString (), _currency, _price);
			_commandTask.Started += OnServerCommandStarted;
			_commandTask.ErrorUnique = OnServerCommandError;
		}

		void OnServerCommandStarted(IProcessingTask task)
		{
			Tracer.Log("CheckStatusTask subscribe");
			// Subscriptions happen only once the command has started, so changes applied before
			// that are not seen.
			_logic.BatchChangesApplied += OnBatchChangesApplied;
			_logic.Data.self.counterIapPurchasedChanged += OnCounterIapPurchasedChanged;
			_logic.Data.self.heroes.ItemChanged += OnHeroAdded;
			if (_logic.Data.self.heroBoostConsumables != null)
				_logic.Data.self.heroBoostConsumables.ItemChanged += OnConsumableAdded;
			if (_logic.Data.self.chests != null) {
				// The snapshot is a copy, so later changes to the live collection do not alter it.
				_chests = new Dictionary<string, int> (_logic.Data.self.chests);
				_logic.Data.self.chests.ItemChanged += OnChestAdded;
			}

		}

		void OnBatchChangesApplied()
		{
			Tracer.Log("OnBatchChangesApplied: " + _purchaseSuccessfull);

		    // The first applied batch after the command started always ends the task, choosing
		    // between Complete and Error.
		    if (_purchaseSuccessfull)
		    {
		        Clear();

		        if (Complete != null)
		        {
		            Complete(this);
		        }

				if (_offerEventHandler != null)
					_offerEventHandler.StartQueue ();

		    }
		    else
		    {
		        Clear();

		        if (Error != null)
		        {
                    Error(this);
		        }
		    }
		}

		public void OnCounterIapPurchasedChanged(int? count)
		{
			Tracer.Log ("CounterIapChanged: " + count);
			_purchaseSuccessfull = true;
		}

		void OnChestAdded(string id, int? newCount)
		{
			if (_offerEventHandler != null) {
				// Added count is the new count minus the snapshot count; for example, 5 now
				// against 3 before gives 2. A missing snapshot entry or a null new count counts as
				// 0, and the snapshot is refreshed afterwards.
				int count = (newCount ?? 0) - (_chests.ContainsKey(id) ? _chests[id] : 0);

				_offerEventHandler.OnOfferChestsAdded (id, count);
				_chests = new Dictionary<string, int> (_logic.Data.self.chests);
			}
		}

		void OnConsumableAdded(string id, int? count)
		{
			if (_offerEventHandler != null)
				_offerEventHandler.OnOfferConsumablesAdded ();
		}

		void OnHeroAdded (int heroId, Hero hero)
		{
			if (_offerEventHandler != null)
				_offerEventHandler.OnOfferHeroAdded (heroId);
		}

		void OnServerCommandError(IProcessingTask task)
		{
			Clear();

			if (Error != null)
			{
				Error(this);
			}

			// Error is raised first; a batch error then also brings up the reload dialog.
			if (task.Result != null && task.Result.Error == Elravan.Server.ServerError.BatchError)
			{
				GameStateManager.ReloadAppDialog (new ComplexErrorCode (GameErrorCode.BatchError, task.Result.Error));
			}

		}

		public void Stop()
		{
			Clear();
		}

		void Clear()
		{
		    Tracer.Log("CheckStatusTask cleanup");

			_logic.BatchChangesApplied -= OnBatchChangesApplied;
            _logic.Data.self.counterIapPurchasedChanged -= OnCounterIapPurchasedChanged;
			_logic.Data.self.heroes.ItemChanged -= OnHeroAdded;
			if (_logic.Data.self.heroBoostConsumables != null)
				_logic.Data.self.heroBoostConsumables.ItemChanged -= OnConsumableAdded;
			if (_logic.Data.self.chests != null)
				_logic.Data.self.chests.ItemChanged -= OnChestAdded;

			if (_commandTask != null)
            {
				_commandTask.Started -= OnServerCommandStarted;
                _commandTask.ErrorUnique = null;
            }

		    _commandTask = null;
		}

		#endregion
	}
}
