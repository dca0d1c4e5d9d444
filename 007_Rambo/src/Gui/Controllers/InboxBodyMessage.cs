/*
 * Fills a plain inbox message body with a localized title and text, an optional image, a scrollbar
 * and a claim button. Init stores the services that the claim callback later uses. Claiming sends
 * the claim command, then queues one chest-opening task per result, updates the inbox, refreshes
 * the button and records a statistic event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers
{
	public class InboxBodyMessage : MonoBehaviour
	{
		[SerializeField]
		private Text _title;
		[SerializeField]
		private Text _bodyText;
		[SerializeField]
		private Image _image;
		[SerializeField]
		private Button _claimButton;
        
        [SerializeField]
        private GameObject _bodyContent;
        [SerializeField]
        Scrollbar _scrollbar;

		private InboxMessage _inboxItemData;
		private IDataCenter _dataCenter;
		private IGuiManager _guiManager;
		private ISharedLogic _logic;

		public void Init(IGuiManager guiManager, InboxMessage inboxItemData, IDataCenter dataCenter, ISharedLogic logic)
		{
			_guiManager = guiManager;
			_logic = logic;
			_inboxItemData = inboxItemData;
			_dataCenter = dataCenter;
			_title.text = inboxItemData.title.Localize();
            _bodyText.text = inboxItemData.description.Localize();
            _dataCenter.InboxModel.TryLoadSpriteToImage(inboxItemData,_image);
            _image.gameObject.SetActive(inboxItemData.HasImage());

            float height = (_scrollbar.transform as RectTransform).rect.height;
            // The scrollbar shows only when the content is taller than the scrollbar height minus
            // 15; e.g. at height 400, content 390 shows it and content 380 hides it.
            if (_bodyContent.RectTransform().rect.height > height - 15)
            {
                _scrollbar.gameObject.SetActive(true);
            }
            else
            {
                _scrollbar.gameObject.SetActive(false);
            }
 
            UpdateClaimButton();
		}

		private void UpdateClaimButton()
		{
			var showClaimButton = _inboxItemData.reward != null;
			_claimButton.gameObject.SetActive(showClaimButton);
			// A new click event drops earlier listeners, so repeated calls never attach
			// ClaimClicked twice.
			_claimButton.onClick = new Button.ButtonClickedEvent(); 
			if (showClaimButton)
			{
				_claimButton.onClick.AddListener(ClaimClicked);
			}
		}

		private void ClaimClicked()
		{ 
			_logic.Commands.ClaimInboxMessageRewards(_inboxItemData.id, results =>
			{
				var tasks = new List<OpenChestTask>();
				foreach (var result in results)
				{
					var task = new OpenChestTask(_logic, _guiManager, _dataCenter);
					task.InitShowChestResult(result.chest, result.result);
					tasks.Add(task);
				}
				_dataCenter.InboxModel.UpdateMessages();
				_dataCenter.OpenChestQueue.Start(tasks);
				// Rechecks reward on the stored message; the button stays only while that reward
				// is non-null.
				UpdateClaimButton();

				Statistic.Events.ClaimInboxMessageRewardsEvent eventRecord;
				// The statistic event carrying the message id is sent only when one can be
				// created.
				if (Statistic.StatisticSystem.TryCreateEvent(out eventRecord))
				{
					eventRecord.MessageId = _inboxItemData.id;
					Statistic.StatisticSystem.SendEvent(eventRecord);
				}
			});
		}
	}
}
