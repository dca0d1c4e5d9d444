/*
 * Simple modal help text with a title, a body and a close button. When the given title is empty,
 * the localized default title key is used instead.
 */
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/HelpInfoDialog")]
	public class HelpInfoDialog : GuiView<ViewModelBase>
	{
		const string DefaultTitleLocale = "help_info_dialog_default_title";
		[SerializeField] private Button _closeButton = null;
		[SerializeField] private Text _title = null;
		[SerializeField] private Text _text = null;

		private void Awake()
		{
			// The close button is wired in Awake, so it works before Init is called.
			_closeButton.onClick.AddListener(OnCloseButton);
		}

		private void OnCloseButton()
		{
			Close();
		}

		public void Init(LocalizedString title, LocalizedString text)
		{
			_title.text = title.OrDefault(DefaultTitleLocale.Localize());
			_text.text = text;
		}
	}
}
