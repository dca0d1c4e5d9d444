/*
 * Renders one chat user row whose tooltip offers a visit to the user's map, when one is set, and
 * an unblock action that updates the window's tab.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Chat;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
	public class ChatWindowUser : MonoBehaviour
	{
		[SerializeField]
		private Text _name;

		[SerializeField]
		private ButtonHelpTooltip _tooltip;

		private ChatWindow _chatWindow;

		private ChatUser _chatUser;

		private ISharedLogic _sharedLogic;

		private IGuiManager _guiManager;

		private IDataCenter _dataCenter;

		public void Init(ChatWindow chatWindow,
			ChatUser chatUser,
			ISharedLogic sharedLogic,
			IDataCenter dataCenter,
			IGuiManager guiManager)
		{
			_chatWindow = chatWindow;
			_chatUser = chatUser;
			_dataCenter = dataCenter;

			_name.text = _chatUser.Name;
			CreateButtons();
		}

		private void CreateButtons()
		{
			// The list is captured by the handler and handed to the tooltip each time it is
			// created.
			var tooltipButtons = new List<ButtonCallbackEntry>();

			if (!string.IsNullOrEmpty(_chatUser.MapId))
			{
				tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_visit"), OnVisit));
			}

			tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_unblock"), OnUnblock));

			if (tooltipButtons.Count > 0)
			{
				_tooltip.OnTooltipCreated += (tooltip) =>
				{
					tooltip.GetTooltipBehaviour<HelpTooltipButton>().Init(tooltipButtons);
				};
			}
			else
			{
				_tooltip.enabled = false;
			}
		}

		private void OnVisit()
		{
			_tooltip.Close();
			// The tooltip and window close before the map visit preview starts, as in the message
			// row.
			_chatWindow.Close();
			GameStateManager.MapVisitPreview(_chatUser.MapId, _chatUser.UserId);
		}

		private void OnUnblock()
		{
			// The tab is refreshed after unblocking so the user row list reflects the change.
			_dataCenter.Chat.UnblockUser(_chatUser);
			_chatWindow.UpdateTab();
		}
	}
}
