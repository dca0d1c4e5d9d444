/*
 * Debug dialog with a single button that opens the Fyber integration test suite. OnCreate wires
 * the close button and builds the buttons. TestsViewModel is an empty view model type.
 */
using FyberPlugin;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Options
{
	[Resource("Gui/TestsDialog")]
	public class TestsView : GuiView<ViewModelBase>
	{
		[SerializeField] private RectTransform _buttonsContainer = null;
		[SerializeField] private Button _buttonPrefab = null;
		[SerializeField] private Button _closeButton = null;

		public override void OnCreate()
		{
			_closeButton.onClick.AddListener(Close);
			CreateButtons();
		}

		private void CreateButtons()
		{
			AddButton("Check fyber", IntegrationAnalyzer.ShowTestSuite);
		}

		private void AddButton(string text, UnityEngine.Events.UnityAction onClick)
		{
			// The clone is placed in the container without keeping world position and is activated
			// only after its label and handler are set.
			GameObject button = _buttonPrefab.gameObject.InstantiateInParent(_buttonsContainer, false);
			Text buttonText = button.GetComponentInChildren<Text>(true);
			buttonText.text = text;
			button.GetComponent<Button>().onClick.AddListener(onClick);
			button.SetActive(true);
		}
	}
}

namespace Rambo.Gui.Controllers.Options.Tests
{
	public class TestsViewModel : ViewModelBase
	{
		public TestsViewModel(IViewModelFactory factory) : base(factory)
		{
		}
	}
}
