/*
 * Switches an InputField's text component between left and right alignment. Awake hooks
 * onValueChanged and sets the initial direction from the current locale; after that, every edit
 * sets right-to-left exactly when the input contains Arabic.
 */
using System;
using Elravan.Locale;
using Elravan.Log;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Locales
{
	[RequireComponent(typeof(InputField))]
	public class RtlInputFixer : MonoBehaviour
	{
		private BidirectionalText _originalTextComponent;
		private InputField _inputField;
		private bool _isRtl;
		
		private void SetRtl(bool isRtl)
		{
			// Alignment is flipped only when the direction actually changes.
			if (_isRtl == isRtl)
				return;

			_isRtl = isRtl;
			_originalTextComponent.FlipAlignment(isRtl);
		}

		private void Awake()
		{
			_inputField = gameObject.GetComponent<InputField>();
			if (_inputField == null)
			{
				throw new Exception("InputField is not found on " + gameObject.name + " object");
			}

			_originalTextComponent = _inputField.textComponent as BidirectionalText;
			// Without a BidirectionalText component no listener is added, so the field is left
			// unchanged.
			if (_originalTextComponent == null)
			{
				Tracer.LogWarning("Input field does not support arabic", TagType.Locales);
				return;
			}


			_inputField.onValueChanged.AddListener(OnInput);
            SetRtl(Locale.Current != null && Locale.Current.RTL);
		}
		
		private void OnInput(string input)
		{
			if (_inputField == null)
				return;

			SetRtl(input.IsArabic());
		}
	}
}
