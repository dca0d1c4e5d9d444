/*
 * Sets up a back button from settings chosen by BackButtonType. GetFromGameState picks that type
 * from the current game state. Init applies the matching sprite and localized label, and routes
 * clicks through OnClick to the setting's navigation action.
 */
using System;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.PreviewScreens
{
	public class LocalScreenBackButton : SpecialButton
	{
		[SerializeField]
		public Text label;

		private const string _settingsPrefabName = "Gui/BackButtonSettings";

		private LocalScreenBackButtonSettings _settings;

		private Action _clickHandler;

		/// <summary>
		/// Checks carrier, clan map, then NPC chain map, and falls back to Home; GlobalMap is never
		/// returned here.
		/// </summary>
		public static BackButtonType GetFromGameState()
		{
			BackButtonType result = BackButtonType.Home;
			if (GameStateTools.IsOurCarrier(GameStateManager.GameState))
			{
				result = BackButtonType.Carrier;
			}
			else if (GameStateTools.IsClanGlobalMap(GameStateManager.GameState))
			{
				result = BackButtonType.ClanWar;
			}
			else if (GameStateTools.IsNpcChainGlobalMap(GameStateManager.GameState))
			{
				result = BackButtonType.NpcChain;
			}
			return result;
		}

		public void Init(BackButtonType type, Action cb = null)
		{
			if (_settings == null)
			{
				// The settings prefab is loaded and instantiated under this button only on the
				// first Init, then reused.
				_settings = ResourceStorage.Instance.Get<GameObject>(_settingsPrefabName).Asset.InstantiateInParent<LocalScreenBackButtonSettings>(gameObject);
			}
			LocalScreenBackButtonSetting settings = _settings.GetSettings(type, cb);
			(base.targetGraphic as Image).sprite = settings.sprite;
			label.text = settings.localeKey.Localize();
			_clickHandler = settings.OnClicked;
			// A fresh click event throws away earlier listeners, so calling Init again never
			// stacks handlers.
			base.onClick = new Button.ButtonClickedEvent();
			base.onClick.AddListener(OnClick);
		}

		public void OnClick()
		{
			if (_clickHandler != null)
			{
				_clickHandler();
			}
		}
	}
}
