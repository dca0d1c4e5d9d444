/*
 * Each serialized setting links a BackButtonType to a sprite, a locale key and a navigation
 * action. The settings component returns the setting matching a type and stores the caller's
 * callback on it.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Rambo.Gui.Controllers.PreviewScreens
{
	[Serializable]
	public class LocalScreenBackButtonSetting
	{
		[SerializeField]
		public BackButtonType type;

		[SerializeField]
		public Sprite sprite;

		[SerializeField]
		public string localeKey;

		private Action _cb;

		public void SetCallback(Action cb)
		{
			_cb = cb;
		}

		/// <summary>
		/// Only Home and Carrier hand the stored callback to GameStateManager, and an unknown type
		/// throws.
		/// </summary>
		public void OnClicked()
		{
			switch (type)
			{
			case BackButtonType.Home:
				GameStateManager.ReturnHome(_cb);
				break;
			case BackButtonType.GlobalMap:
				GameStateManager.OpenGlobalMap();
				break;
			case BackButtonType.Carrier:
				GameStateManager.GoToOurCarrier(_cb);
				break;
			case BackButtonType.ClanWar:
				GameStateManager.OpenClanGlobalMap();
				break;
			case BackButtonType.NpcChain:
				GameStateManager.OpenNpcChainGlobalMap(string.Empty, null);
				break;
			default:
				throw new InvalidOperationException("Unsupported back button type = " + type);
			}
		}
	}
	public class LocalScreenBackButtonSettings : MonoBehaviour
	{
		[SerializeField]
		private LocalScreenBackButtonSetting[] _settings;

		/// <summary>
		/// Returns the first setting with this type and throws if there is none. The callback is
		/// written onto that shared instance, so the latest call replaces any earlier callback for
		/// the type.
		/// </summary>
		public LocalScreenBackButtonSetting GetSettings(BackButtonType type, Action cb = null)
		{
			LocalScreenBackButtonSetting localScreenBackButtonSetting = _settings.FirstOrDefault((LocalScreenBackButtonSetting s) => s.type == type);
			if (localScreenBackButtonSetting == null)
			{
				throw new Exception("BackButtonSettings not configured properly. Cant find settings for type = " + type);
			}
			localScreenBackButtonSetting.SetCallback(cb);
			return localScreenBackButtonSetting;
		}
	}
}
