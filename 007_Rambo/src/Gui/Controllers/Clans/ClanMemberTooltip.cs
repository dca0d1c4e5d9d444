using System.Collections.Generic;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
	/// <summary>
	/// The tooltip of a clan member or a join request: the player's name, the request's message
	/// when there is one, and a button per action.
	/// </summary>
	public class ClanMemberTooltip : HelpTooltipButton
	{
		[SerializeField]
		private Text _message;

		public void Init(string name, string message, List<ButtonCallbackEntry> buttons)
		{
			_message.gameObject.SetActive(!string.IsNullOrEmpty(message));
			_message.text = message ?? string.Empty;
			Init(name, buttons);
		}
	}
}
