/*
 * Shows the player's inbox as a list of messages, newest first, with the selected message's
 * details in a shared body panel. Init subscribes to inbox changes, builds the list and selectable
 * group, selects a message and starts a one-second timer. The timer pushes the current time to
 * whatever the body registered through _timeChanged. Any model change rebuilds the whole list and
 * restores the previous selection by message id. Buttons in the body call back into the public
 * Show*, ClaimReward and HighlightEventMission methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabrik;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.SharedLogic;
using Elravan.Social;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.GUI.Elements;
using Rambo.Gui.Controllers.NpcChain;
using rambo.properties;
using Rambo.Server;
using Rambo.SharedLogic;
using Rambo.Social;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/InboxWindow/InboxWindow")]
	public class InboxWindow : GuiController
	{
		[SerializeField] private InboxListItem _inboxListItemPrefab = null;
		[SerializeField] private RectTransform _list = null;
		[SerializeField] private InboxBodyCommon _bodyCommon = null;

		/// <summary>
		/// Passed by ref to the body's Init so the body can attach its own time handlers;
		/// UpdateTime invokes it with the current time.
		/// </summary>
		private Action<long> _timeChanged;
		private SelectableGroup _news;

		private Timer _timer;

		private readonly List<InboxListItem> _listItems = new List<InboxListItem>();

		public void Init(string itemId = null)
		{
			_dataCenter.InboxModel.TryCleanOldMessages();

			_logic.Data.self.inboxMessages.ItemChanged += OnItemsChanged;

			_news = new SelectableGroup();
			_news.Changed += OnNewsSelected;

			// UpdateView must run before TrySelectItem, because selection searches the freshly
			// built _listItems.
			UpdateView();

			TrySelectItem(itemId);

			// Repeating one-second tick; OnDispose destroys it.
			_timer = Timer.Create(1f, UpdateTime, true);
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

		private void UpdateTime()
		{
			if (_timeChanged != null)
				_timeChanged(_logic.TimeProvider.GetTime());
		}

		private void TrySelectItem(string id)
		{
			InboxListItem item = null;

			// A null or unknown id falls through to selecting index 0, the newest message; an
			// empty list selects nothing.
			if (id != null)
				item = _listItems.FirstOrDefault(i => i.InboxItemData.id == id);

			if (item != null)
				_news.Select(item);
			else if (_listItems.Count > 0)
				_news.Select(0);
		}

		private void OnItemsChanged(string s, InboxMessage inboxMessage)
		{
			string id = null;

			// The selected id is read before the rebuild destroys the items, so the same message
			// stays selected afterwards.
			InboxListItem selectedItem = _listItems.FirstOrDefault(i => i.Selected);

			if (selectedItem != null)
				id = selectedItem.InboxItemData.id;

			UpdateView();

			TrySelectItem(id);
		}

		private void UpdateView()
		{
			foreach (InboxListItem item in _listItems)
			{
				// Destroy only takes effect at the end of the frame, so detaching first removes
				// the item from the layout at once.
				item.transform.SetParent(null);
				Destroy(item.gameObject);
			}

			_listItems.Clear();

			// The group is rebuilt together with the list items.
			if (_news != null)
			{
				_news.Changed -= OnNewsSelected;
				_news.Dispose();
			}
			_news = new SelectableGroup();
			_news.Changed += OnNewsSelected;

			// Sorted by time descending, so index 0 is always the newest message.
			List<InboxMessage> list = _dataCenter.InboxModel.GetItems().OrderByDescending(z => z.time).ToList();

			float itemHeight = 0;
			float deltaItemHeight = 0;

			// Closes when there are no messages; the list is still sized afterwards, to zero
			// height.
			if (list.Count <= 0)
				Close();

			foreach (InboxMessage i in list)
			{
				InboxListItem item = _inboxListItemPrefab.gameObject.InstantiateInParent<InboxListItem>(_list, false);
				item.Init(_dataCenter, i);

				LayoutElement element = item.GetComponent<LayoutElement>();

				// Stacks items downward by each item's minimum height, e.g. the third item (Count
				// 2) with minHeight 100 sits at y = -200.
				item.transform.AsRT().anchoredPosition = -element.minHeight * Vector2.up * _listItems.Count;

				_news.Add(item);

				_listItems.Add(item);

				itemHeight = element.minHeight;
				// Taken from the last item; this is the extra rect height beyond minHeight, added
				// once to the total.
				deltaItemHeight = item.RectTransform().rect.height - itemHeight;
			}

			// With 3 items of minHeight 100 and a rect height of 110, the list becomes 3*100 + 10
			// = 310 tall.
			_list.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (_listItems.Count * itemHeight) + deltaItemHeight);
		}

		public void ShowOffer()
		{
			OfferDialog offerDialog = _guiManager.ShowDialog<OfferDialog>();
			offerDialog.InitGlobal();
		}

		public void ShowNpcChainSelectDialog(string itemId)
		{
			Close();
			NpcChainSelectScreen dialog = _guiManager.ShowScreen<NpcChainSelectScreen>();
			dialog.Init(itemId);
		}

		public void ShowGoldChest()
		{
			ScreenPlayerMarket screen = _guiManager.TryGetOrCreate<ScreenPlayerMarket>();
			screen.Init(MarketType.Premium, "goldChest");
		}

		public void HighlightEventMission()
		{
			ScreenMain main = _guiManager.TryGet<ScreenMain>();
			if (main != null)
			{
				main.OnTasksButtonClick();

				main.TaskList.HighlightEventMission();
			}
		}

		private void OnNewsSelected(ISelectable selectable)
		{
			// Reverses sibling order so earlier, newer items draw on top; with 3 items, indices
			// 0,1,2 get siblings 2,1,0.
			for (int i = 0; i < _listItems.Count; ++i)
				_listItems[i].transform.SetSiblingIndex(_listItems.Count - (i + 1));

			InboxListItem listItem = selectable as InboxListItem;
			if (listItem != null)
			{
				_dataCenter.InboxModel.MarkInboxMessageAsViewed(listItem.InboxItemData);
				CreateBody(listItem);
				// Puts the selected item above all other items.
				listItem.transform.SetAsLastSibling();
			}
			// Pushes the time immediately so the new body does not wait up to a second for its
			// first update.
			UpdateTime();
		}

		public void ClaimReward(string id)
		{
			_logic.Commands.ClaimInboxMessageRewards(id, results =>
			{
				// Each opened chest result becomes one task, and the tasks are queued together.
				List<OpenChestTask> tasks = new List<OpenChestTask>();
				foreach (OpenChestResultInfo result in results)
				{
					OpenChestTask openChestTask = new OpenChestTask(_logic, _guiManager, _dataCenter);
					openChestTask.InitShowChestResult(result.chest, result.result);
					tasks.Add(openChestTask);
				}
				// Runs after the server callback, so the claimed message's state is refreshed
				// before the chest results are shown.
				_dataCenter.InboxModel.UpdateMessages();
				_dataCenter.OpenChestQueue.Start(tasks);
			});
		}

		public override void Close()
		{
			// Updates the task count on the main screen, if it exists, whenever the inbox closes.
			_guiManager.TryGet<ScreenMain>(z => { z.TaskList.UpdateCount(); });
			base.Close();
		}

		private void CreateBody(InboxListItem item)
		{
			_bodyCommon.Init(_logic, _dataCenter, item.InboxItemData, this, ref _timeChanged, true);
			// Removing before adding keeps a single subscription on the shared body.
			_bodyCommon.HeroPresentationClicked -= GoToPresentation;
			_bodyCommon.HeroPresentationClicked += GoToPresentation;
			_bodyCommon.gameObject.SetActive(true);
		}

		private void GoToPresentation(string defId)
		{
			ScreenHeroPresentation presentationScreen = _guiManager.TryGetOrCreate<ScreenHeroPresentation>(DisplayMode.Screen);
			presentationScreen.Init(defId, null, true);
			// Captured before leaving, so the inbox can be reopened on the same message.
			InboxListItem item = _news.Selected as InboxListItem;
			presentationScreen.CloseCallback += () =>
			{
				// A null id reopens the inbox with the newest message selected.
				_guiManager.TryGetOrCreate<InboxWindow>(DisplayMode.DialogAddFront).Init(item != null ? item.InboxItemData.id : null);
			};
		}
	}
}
