/*
 * Handles offer purchase callbacks for the GUI. A hero offer queues an open-chest animation task,
 * and any granted offer sets a flag that makes StartQueue show an offer-purchased warning once the
 * chest queue completes. StartQueue hands the gathered tasks to the data center's open-chest queue
 * with two callbacks that remove themselves from the queue events. The class also copies the
 * opened global map cell ids when data is initialized, and Dispose clears its lists and drops that
 * subscription.
 */
namespace Rambo.Statistic
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Gui;
	using Gui.Controllers;
	using Elravan.Locale;
	using Elravan.SharedLogic;
	using Rambo.SharedLogic;
	using Services.ModelServices;
	using Services.ViewServices;
	using lanvetor.rambo.gameData;

	public class LogicListener : IOfferEventHandler, IDisposable
	{
		readonly ISharedLogic _logic;
		readonly IDataCenter _dataCenter;
		readonly IGuiManager _guiManager;

		/// <summary>
		/// Set by any offer grant and cleared only after the message is shown; it decides which
		/// callback StartQueue passes first.
		/// </summary>
		bool _needToShowOfferPurchasedMessage;

		List<string> _openedCells = new List<string>();
		List<OpenChestTask> _tasks = new List<OpenChestTask>();

		public LogicListener(ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager)
		{
			_logic = logic;
			_dataCenter = dataCenter;
			_guiManager = guiManager;
			_dataCenter.DataInited += OnDataInited;
		}

		public void OnOfferPurchaseUnavailable()
		{
			_guiManager.ShowAlert("purchasing_item_error".Localize());
		}

		public void OnOfferChestsAdded(string chestId, int count)
		{
			_needToShowOfferPurchasedMessage = true;
		}

		public void OnOfferHeroAdded(int heroId)
		{
			// A task is queued only when the main screen exists and no tutorial is active; the
			// message flag is set either way.
			if (_guiManager.TryGet<ScreenMain>() != null && _dataCenter.Tutorial != null && !_dataCenter.Tutorial.IsTutorActive)
			{
				var task = new OpenChestTask(_logic, _guiManager, _dataCenter);
				// Builds a one-hero chest result from JSON, so heroId 42 gives {"hero":"42"}; the
				// doubled braces are format escapes.
				var result = new OpenChestResult(haxe.Json.parse(string.Format("{{\"hero\":\"{0}\"}}", heroId)));
				task.InitShowPackResult(string.Empty, new OpenChestResult[] { result });

				_tasks.Add(task);
			}

			_needToShowOfferPurchasedMessage = true;
		}

		public void OnOfferConsumablesAdded()
		{
			_needToShowOfferPurchasedMessage = true;
		}

		public void StartQueue()
		{
			if (_needToShowOfferPurchasedMessage)
				_dataCenter.OpenChestQueue.Start(_tasks, ShowOfferPurchasedMessage, UnscribeChestQueue);
			else
				_dataCenter.OpenChestQueue.Start(_tasks, UnscribeChestQueue, UnscribeChestQueue);

			_tasks.Clear();
		}

		void UnscribeChestQueue(IBattleEndRewardAnimationTask task)
		{
			// Removes this handler from both queue events so it runs at most once per start.
			_dataCenter.OpenChestQueue.Complete -= UnscribeChestQueue;
			_dataCenter.OpenChestQueue.Error -= UnscribeChestQueue;
		}

		void ShowOfferPurchasedMessage(IBattleEndRewardAnimationTask task)
		{
			UnscribeChestQueue(task);

			// This method is also subscribed to Complete, so it removes itself here.
			_dataCenter.OpenChestQueue.Complete -= ShowOfferPurchasedMessage;
			_needToShowOfferPurchasedMessage = false;
			_guiManager.ShowWarning("offer_purchased_alert_desc".Localize(), -1);
			var screenLocal = _guiManager.TryGet<ScreenLocal>();
			if (screenLocal != null)
			{
				screenLocal.HighlightHeroesButton(true);
			}
		}

		void OnDataInited(GameData gameData)
		{
			// Takes a copied list of opened cell ids; later map changes do not update it.
			_openedCells = _logic.Data.self.globalMap.openCells.Keys.ToList();
		}

		public void Dispose()
		{
			_openedCells.Clear();
			_openedCells = null;
			_tasks.Clear();
			_dataCenter.DataInited -= OnDataInited;
		}
	}
}
