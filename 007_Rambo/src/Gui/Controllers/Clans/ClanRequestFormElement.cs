/*
 * Drives a collapsible panel for sending or cancelling a clan join request. Init picks the header,
 * background colour and visible input or backing from the clan's open state and whether a request
 * was already sent; alternatively it shows an unavailable message and locks the foldout. Toggling
 * the foldout resizes the layout element and then raises Collapse or Expand so the owner can
 * relayout. Collapsing resizes at once, while expanding waits for the frame's layout pass.
 * InitButton stores the action that receives the typed text on click.
 */
using System;
using System.Collections;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans {
public class ClanRequestFormElement : MonoBehaviour {
  [SerializeField]
  private RectTransform _arrow;

  [SerializeField]
  private LayoutElement _requestForm;

  [SerializeField]
  private LayoutElement _layoutElement;

  [SerializeField]
  private Button _button;

  [SerializeField]
  private Text _buttonLabel;

  [SerializeField]
  private float _topPadding = 10;

  [SerializeField]
  private float _bottomPadding = 10;

  [SerializeField]
  private Text _header;

  [SerializeField]
  private CustomInputField _inputField;

  [SerializeField]
  private Text _description;

  [SerializeField]
  private Image _back;

  [SerializeField]
  private Image _textBack;

  [SerializeField]
  private Image _cancelTextBack;

  [SerializeField]
  private Color _normalColor;

  [SerializeField]
  private Color _cancelColor;

  [SerializeField]
  private SpritesMap _spritesMap;

  private bool                  _opened;
  /// <summary>
  /// Init clears this when it shows an unavailable message, which turns OnRequestsFoldoutClicked
  /// into a no-op.
  /// </summary>
  private bool                  _enable = true;
  private bool                  _isClanOpen;
  private Action<string>        _buttonCallback;

  #region Methods

  public Vector2 GetSize() {
    return new Vector2(_layoutElement.preferredWidth, _layoutElement.preferredHeight);
  }

  public void Init(bool isClanOpen, bool isRequestSent, string unavailableMessage = null) {
    _back.color = isRequestSent ? _cancelColor : _normalColor;
    if (!isRequestSent && !string.IsNullOrEmpty(unavailableMessage)) {
      // One toggle collapses an open panel before the foldout is locked.
      if (_opened) {
        OnRequestsFoldoutClicked();
      }
      _header.text = unavailableMessage.Localize();
      _arrow.gameObject.SetActive(false);
      _enable      = false;
      return;
    }

    _header.text = (isRequestSent ? "clan_cancel_request_header" : "clan_send_request_header").Localize();
    _inputField.Text = string.Empty;
    // The text input appears only for a closed clan with no sent request. An open clan gets the
    // plain text backing, and a sent request gets the cancel backing.
    _inputField.gameObject.SetActive(!isClanOpen && !isRequestSent);
    _textBack.gameObject.SetActive(!isRequestSent && isClanOpen);
    _cancelTextBack.gameObject.SetActive(isRequestSent);
  }

  public void OnRequestsFoldoutClicked() {
    if (!_enable) {
      return;
    }
    _opened = !_opened;
    _requestForm.gameObject.SetActive(_opened);
    // A Y scale of -1 flips the arrow to point up while the panel is open.
    _arrow.localScale = new Vector3(1, _opened ? -1 : 1, 1);

    if (!_opened) {
      _layoutElement.preferredHeight = _layoutElement.minHeight;
      if (Collapse != null) {
        Collapse();
      }
    }
    else {
      // The height is set at the end of the frame because the form's preferred height is known
      // only after the layout pass that follows activating it.
      StartCoroutine(OnFrameEnded(true));
    }
  }

  private IEnumerator OnFrameEnded(bool afterExpand = false) {
    yield return new WaitForEndOfFrame();
    // A form height of 200 with the default paddings gives 220.
    _layoutElement.preferredHeight = _requestForm.preferredHeight + _topPadding + _bottomPadding;

    if (afterExpand && Expand != null) {
      Expand();
    }
  }

  /// <summary>
  /// With no background given the button keeps the one it has.
  /// </summary>
  public void InitButton(Action<string> callback, string label, string buttonBack = null) {
    _button.gameObject.SetActive(true);
    if (buttonBack != null) {
      _button.image.sprite = _spritesMap.GetSprite(buttonBack);
    }
    _buttonCallback      = callback;
    _buttonLabel.text    = label.Localize();
    // A null callback leaves the button visible but greyed out and not interactable.
    if(callback == null) {
      GuiEffect.Desaturate(_button.gameObject, this, false);
      _button.interactable = false;
    }
  }

  public void OnButtonClicked() {
    if (_buttonCallback != null) {
      // A null input text is passed on as an empty string.
      _buttonCallback(_inputField.Text ?? string.Empty);
    }
  }

  #endregion

  #region Events

  public event Action Expand;
  public event Action Collapse;

  private void OnDestroy() {
    Expand    = null;
    Collapse  = null;
  }

  #endregion
}
}
