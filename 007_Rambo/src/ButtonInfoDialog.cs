/*
 * Opens a help dialog with a localized title and text when the button is clicked. The text comes
 * from SetContent if it was called, otherwise from the serialized key.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonInfoDialog : GuiView<ViewModelBase> {
  [SerializeField]
  string _title;
  [SerializeField]
  string _text;

  LocalizedString _localizedText;

  LocalizedString Title => _title.Localize();
  LocalizedString Text => _localizedText == null ? _text.Localize() : _localizedText;

  /// <summary>
  /// Adding here and removing in OnDisable keeps one click listener across enable toggles.
  /// </summary>
  void OnEnable() {
    GetComponent<Button>().onClick.AddListener(OnClick);
  }

  void OnDisable() {
    GetComponent<Button>().onClick.RemoveListener(OnClick);
  }

  void OnClick() {
    var dialog = GuiManager.ShowDialog<HelpInfoDialog>();
    dialog.Init(Title, Text);
  }

  public void SetContent(LocalizedString text) => _localizedText = text;
}
