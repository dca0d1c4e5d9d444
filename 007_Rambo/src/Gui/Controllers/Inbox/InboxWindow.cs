/*
 * Inbox window that lists messages newest first, keeps one of them selected and shows a body view
 * for it. Init must run first: it prunes old messages, subscribes to inbox data changes and builds
 * the list. Any change rebuilds every list item and restores the previous selection by message id.
 * Selecting an item marks it viewed, replaces the body view and hands the message to that body's
 * view model. OnDispose removes the subscription and the selection group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Common;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.Services.ViewServices;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Inbox
{
	[Resource("Gui/InboxWindow/InboxWindow")]
	public class InboxWindow : GuiController
	{
		[SerializeField]
		private InboxListItem _inboxListItemPrefab;
		[SerializeField]
		private RectTransform _list;
		[SerializeField]
		private Transform _bodyContainer;

		private IGuiView _body;
		private SelectableGroup _news;
		private Timer _timer;

		private readonly List<InboxListItem> _listItems = new List<InboxListItem>();

		public void Init(string itemId = null)
		{
			_dataCenter.InboxModel.TryCleanOldMessages();
			// Unsubscribed in OnDispose; every change rebuilds the whole list.
			_logic.Data.self.inboxMessages.ItemChanged += OnItemsChanged;
			_news = new SelectableGroup();
			_news.Changed += OnNewsSelected;
			UpdateView();
			TrySelectItem(itemId);
		}

		protected override void OnDispose()
		{
			if (_timer != null)
			{
				Timer.DestroyTimer(ref _timer);
			}
			if (_news != null)
			{
				_news.Dispose();
				_news = null;
			}
			_listItems.Clear();
			_logic.Data.self.inboxMessages.ItemChanged -= OnItemsChanged;
			base.OnDispose();
		}

		private void TrySelectItem(string id)
		{
			InboxListItem item = null;
			if (id != null)
			{
				// A missing or unknown id falls back to the first, newest item; an empty list
				// selects nothing.
				item = _listItems.FirstOrDefault(i => i.InboxItemData.id == id);
			}
			if (item != null)
			{
				_news.Select(item);
			}
			else if (_listItems.Count > 0)
			{
				_news.Select(0);
			}
		}

		private void OnItemsChanged(string key, InboxMessage inboxMessage)
		{
			// Keep the selected message id before the rebuild destroys its item, so that the same
			// message can be selected again.
			string selectedId = null;
			var selectedItem = _listItems.FirstOrDefault(i => i.Selected);
			if (selectedItem != null)
			{
				selectedId = selectedItem.InboxItemData.id;
			}
			UpdateView();
			TrySelectItem(selectedId);
		}

		private void UpdateView()
		{
			foreach (var listItem in _listItems)
			{
				// Detached first because Destroy is deferred to the end of the frame, so stale
				// items leave the list at once.
				listItem.transform.SetParent(null);
				Destroy(listItem.gameObject);
			}
			_listItems.Clear();

			var messages = _dataCenter.InboxModel.GetItems().OrderByDescending(GetMessageSendingTime).ToList();
			float itemHeight = 0f;
			float extraHeight = 0f;
			// An empty inbox closes the window, but the method still runs to the end and sizes the
			// list to 0.
			if (messages.Count <= 0)
			{
				Close();
			}
			foreach (var message in messages)
			{
				var item = _inboxListItemPrefab.gameObject.InstantiateInParent<InboxListItem>(_list, false);
				item.Init(_dataCenter, message);
				var layoutElement = item.GetComponent<LayoutElement>();
				((RectTransform)item.transform).anchoredPosition = -layoutElement.minHeight * Vector2.up * _listItems.Count;
				_news.Add(item);
				_listItems.Add(item);
				itemHeight = layoutElement.minHeight;
				// extraHeight is the last item's rect height beyond minHeight; the list gets count
				// * minHeight plus that once, e.g. 3 items of 100 with rect 120 give 320.
				extraHeight = item.RectTransform().rect.height - itemHeight;
			}
			_list.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _listItems.Count * itemHeight + extraHeight);
		}

		private double GetMessageSendingTime(InboxMessage message)
		{
			return _dataCenter.InboxModel.GetMessageSendingTime(message);
		}

		public void ShowOffer()
		{
			_guiManager.ShowDialog<OfferDialog>().InitGlobal();
		}

		public void ShowNpcChainSelectDialog(string itemId)
		{
			Close();
			_guiManager.ShowScreen<NpcChainSelectScreen>().Init(itemId);
		}

		public void ShowGoldChest()
		{
			var market = _guiManager.TryGetOrCreate<ScreenPlayerMarket>(Elravan.Gui.DisplayMode.Screen);
			market.Init(MarketType.Premium, "goldChest");
		}

		public void HighlightEventMission()
		{
			var screenMain = _guiManager.TryGet<ScreenMain>();
			if (screenMain != null)
			{
				screenMain.OnTasksButtonClick();
				screenMain.TaskList.HighlightEventMission();
			}
		}

		private void OnNewsSelected(ISelectable selectable)
		{
			for (int i = 0; i < _listItems.Count; i++)
			{
				// Reverse the sibling order so earlier, newer items draw over later ones; the
				// selected item is then moved last to draw above all.
				_listItems[i].transform.SetSiblingIndex(_listItems.Count - (i + 1));
			}
			var item = selectable as InboxListItem;
			if (item != null)
			{
				_dataCenter.InboxModel.MarkInboxMessageAsViewed(item.InboxItemData);
				CreateBody(item);
				item.transform.SetAsLastSibling();
			}
		}

		public void ClaimReward(string id)
		{
			// The claim drops the message, and the window closes when it was the last one: the
			// answer is handled with the services taken before.
			var logic = _logic;
			var guiManager = _guiManager;
			var dataCenter = _dataCenter;
			logic.Commands.ClaimInboxMessageRewards(id, results =>
			{
				// One chest-opening task per result; the inbox is updated before the queue starts
				// showing the chest results.
				var tasks = new List<OpenChestTask>();
				foreach (var result in results)
				{
					var task = new OpenChestTask(logic, guiManager, dataCenter);
					task.InitShowChestResult(result.chest, result.result);
					tasks.Add(task);
				}
				dataCenter.InboxModel.UpdateMessages();
				dataCenter.OpenChestQueue.Start(tasks);
			});
		}

		protected override void OnClose()
		{
			// Asks the main screen, if present, to refresh its task count before closing.
			_guiManager.TryGet<ScreenMain>(screen => screen.TaskList.UpdateCount());
			base.OnClose();
		}

		private void CreateBody(InboxListItem item)
		{
			if (_body != null)
			{
				// Only one body exists at a time; the previous one is closed before the new view
				// type is shown inside _bodyContainer.
				_body.Close();
			}
			_body = this.Use<IGuiManager>().Show(item.ViewType, null, Elravan.Gui.DisplayMode.Component, true, null, _bodyContainer);
			var viewModel = _body.GetViewModel() as InboxBodyViewModelBase;
			if (viewModel != null)
			{
				// Setting Message runs the view model's hooks and a full property refresh; a body
				// whose view model is not an InboxBodyViewModelBase gets no message.
				viewModel.Message = item.InboxItemData;
			}
		}
	}
}
