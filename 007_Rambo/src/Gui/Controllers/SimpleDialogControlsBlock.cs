/*
 * Fills and toggles the controls of a simple dialog: the label, the ok, yes and no buttons, the
 * optional, ad and send-log buttons, and the resource, consumable and special layouts. SetBaseData
 * acts as the reset step. It writes the texts, shows only the buttons whose text is non-empty, and
 * hides the resources container and the optional and ad buttons, so the calls that reveal those
 * parts must come after it. Buttons are addressed by ButtonType through GetButtonByType, and
 * sprites come from the serialized SpritesMap. Most optional references go through the
 * null-checking ActivateComponent, so an unassigned inspector link leaves that part hidden.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using System.Collections;
using System.Collections.Generic;
using Rambo.Utils;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	public class SimpleDialogControlsBlock : MonoBehaviour
	{
		[SerializeField]
		private Text _label = null;

		[SerializeField]
		private Button _okButton = null;
		[SerializeField]
		private Button _sendLogButton = null;

		[SerializeField]
		private Button _optionalButton = null;
		[SerializeField]
		private Text _optionalText = null;

        [SerializeField]
        private Button _adButton = null;
        [SerializeField]
        private Text _adText = null;

        [SerializeField]
		private Image _okButtonIcon = null;
		[SerializeField]
		private Image _optionalButtonIcon = null;

		[SerializeField]
		private Button _yesButton = null;
		[SerializeField]
		private Button _noButton = null;

		[SerializeField]
		private ResourcesLayout _resourcesContainer = null;
		[SerializeField]
		private ConsumablesLayout _consumablesLayout = null;
		[SerializeField]
		private SpecialsLayout _specialsLayout = null;

		[SerializeField]
		private SpritesMap _spritesMap = null;

		public enum ButtonType
		{
			Ok,
			Yes,
			No,
			Optional
		}

		#region Public API

		public void SetBaseData(LocalizedString text, LocalizedString okText = null, LocalizedString yesText = null, LocalizedString noText = null,
			bool withSendLog = false)
		{
			_label.text = text;
			if (_okButton != null && !LocalizedString.IsNullOrEmpty(okText))
			{
				int cost;
				// Ok text that parses as an int is treated as a cost and formatted with
				// Formatter.SplitNumber; any other text is shown as it is.
				if (int.TryParse(okText, out cost))
				{
					_okButton.GetComponentInChildren<Text>().text = Formatter.SplitNumber(cost);
				}
				else
				{
					_okButton.GetComponentInChildren<Text>().text = okText;
				}
			}

			if (_yesButton != null && !LocalizedString.IsNullOrEmpty(yesText))
				_yesButton.GetComponentInChildren<Text>().text = yesText;

			if (_noButton != null && !LocalizedString.IsNullOrEmpty(noText))
				_noButton.GetComponentInChildren<Text>().text = noText;

			// Visibility follows the texts: a null or empty okText hides the ok button even if an
			// earlier call had shown it.
			ActivateComponent(_okButton, !LocalizedString.IsNullOrEmpty(okText));
			ActivateComponent(_resourcesContainer, false);
			ActivateComponent(_yesButton, !LocalizedString.IsNullOrEmpty(yesText));
			ActivateComponent(_noButton, !LocalizedString.IsNullOrEmpty(noText));
			ActivateComponent(_optionalButton, false);
            ActivateComponent(_adButton, false);
			ActivateComponent(_sendLogButton, withSendLog);
		}

		/// <summary>
		/// Coroutine that counts down on a button, and it must be started with StartCoroutine. On
		/// each pass it writes noText plus the pattern formatted with the rounded remaining
		/// seconds, keeps the button disabled, waits one second, then starts a fresh coroutine with
		/// delay minus one. For example, a delay of 3 shows 3, 2 and 1, then re-enables the button
		/// and restores the plain noText. The type must map to an assigned button.
		/// </summary>
		public IEnumerator SetNoButtonAsDelayed(ButtonType type, float delay, LocalizedString noText,
			string delayFormatPattern)
		{
			var button = GetButtonByType(type);

			button.GetComponentInChildren<Text>().text = noText + string.Format(delayFormatPattern, Mathf.RoundToInt(delay));
			DisableButton(type);

			yield return new WaitForSeconds(1);

			if (delay - 1 > 0)
				StartCoroutine(SetNoButtonAsDelayed(type, delay - 1, noText, delayFormatPattern));
			else
			{
				DisableButton(type, true);
				button.GetComponentInChildren<Text>().text = noText; 
			}
		}

		private Button GetButtonByType(ButtonType type)
		{
			switch (type)
			{
				case ButtonType.No:
					return _noButton;
				case ButtonType.Ok:
					return _okButton;
				case ButtonType.Optional:
					return _optionalButton;
				case ButtonType.Yes:
					return _yesButton;
				default:
					return null;
			}
		}

		/// <summary>
		/// Stops any pending countdowns so none of them touches the buttons after this component is
		/// destroyed.
		/// </summary>
		private void OnDestroy()
		{
			StopAllCoroutines();
		}

		#endregion

		#region Layout sets

		/// <summary>
		/// The default enable of false desaturates the button and makes it non-interactable;
		/// passing true undoes both. Types with no button are ignored.
		/// </summary>
		public void DisableButton(ButtonType type, bool enable = false)
		{
			var button = GetButtonByType(type);
			if (button == null)
				return;

			Utils.GuiEffect.GuiEffect.DesaturateEnable(!enable, button.gameObject, this);
			button.interactable = enable;
		}

		public void ShowButton(ButtonType type, bool active = true)
		{
			var button = GetButtonByType(type);
			if (button == null)
				return;

			button.gameObject.SetActive(active);
		}
		
		public void SetDeficitConsumablesInfo(ISharedLogic logic, Dictionary<string, int> deficitConsumables)
		{
			if (_consumablesLayout == null)
				return;
			
			// The resources container is activated as well, which undoes SetBaseData hiding it.
			ActivateComponent(_resourcesContainer, true);
            ActivateComponent(_consumablesLayout, true);
			
			_consumablesLayout.Init(logic, deficitConsumables);
		}

        public void SetDeficitSpecials(Dictionary<string, int> specials)
        {
            if (_specialsLayout == null)
                return;

            ActivateComponent(_specialsLayout, true);

            _specialsLayout.Init(specials);
        }

		public void SetResData(PlayerResources resData)
		{
			// A null argument is logged as a warning and ignored, leaving any container already
			// shown as it is.
			if (resData == null)
			{
				Elravan.Log.Tracer.LogWarning("SetRes Data should not be called with null argument", Elravan.Log.TagType.Gui);
				return;
			}

			ActivateComponent(_resourcesContainer, true);
			_resourcesContainer.Init(resData);
		}

		public void SetupOkButton(string okButtonResource)
		{
			Image image = _okButton.GetComponent<Image>();
			// Expects two entries in the sprite map: okButtonResource + "_button" for the button
			// background and okButtonResource itself for the icon. A missing id gives a null
			// sprite after SpritesMap logs a warning.
			image.sprite = _spritesMap.GetSprite(okButtonResource + "_button");

			_okButtonIcon.sprite = _spritesMap.GetSprite(okButtonResource);
		}

		public void SetOptionalButton(LocalizedString text, string spriteMapId)
		{
			ActivateComponent(_optionalButton, true);

			if (_optionalButtonIcon != null)
			{
				_optionalButtonIcon.sprite = _spritesMap.GetSprite(spriteMapId);
			}

			if (_optionalText != null)
				_optionalText.text = text;
		}

		public void SetAdButton(LocalizedString text)
		{
            ActivateComponent(_adButton, true);

            if (_adText != null)
                _adText.text = text;
        }

		public void SetMiddleText(LocalizedString text)
		{
			_label.text = text;
		}

		/// <summary>
		/// Null-safe show or hide used for each optional part; it accepts any Component, not only
		/// buttons.
		/// </summary>
		private void ActivateComponent(Component button, bool activate)
		{
			if (button != null)
				button.gameObject.SetActive(activate);
		}

		#endregion
	}
}
