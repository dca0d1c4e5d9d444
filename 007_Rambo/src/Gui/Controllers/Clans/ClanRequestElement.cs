/*
 * Renders one pending clan join request as a row and reports the player's accept, decline and
 * visit choices through events. Init fills the texts and league icons from the request data and
 * then builds the tooltip buttons, so a Visit handler must be attached before Init for the visit
 * button to appear. The Acceptable flag controls both how the accept button looks and whether
 * OnAcceptClicked raises Accept.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Clans.Data;
using Rambo.Gui.Data;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans {
public class ClanRequestElement : MonoBehaviour {
  [SerializeField]
  private Text _name;

  [SerializeField]
  private Text _level;

  [SerializeField]
  private Text _rating;

  [SerializeField]
  private Text _donateLevel;

  [SerializeField]
  private Image _league;

  [SerializeField]
  private Image _division;

  [SerializeField]
  private Button _acceptButton;

  [SerializeField]
  private Image _messageIcon;

  [SerializeField]
  private Sprite[] _leagueIcons;

  [SerializeField]
  private Sprite[] _divisionIcons;

  [SerializeField]
  private ButtonHelpTooltip _tooltip;

  /// <summary>
  /// Starts true, so a new row is acceptable until told otherwise. The setter compares against it
  /// to skip redundant updates.
  /// </summary>
  private bool _acceptable = true;

  #region Properties

  public RectTransform Rect { get { return (transform as RectTransform); } }

  public ClanRequesterData Data { get; private set; }

  public bool Acceptable {
    set {
      // Returning on an unchanged value avoids applying the desaturation effect again.
      if (value == _acceptable) {
                return;
      }
      _acceptable = value;

      _acceptButton.interactable = _acceptable;

      GuiEffect.DesaturateEnable(!_acceptable, _acceptButton.gameObject, this);
    }
  }

  #endregion

  #region Methods

  public void Init(ClanRequesterData data) {
    Data = data;

    _name.text = data.PlayerData.Name;
    _messageIcon.gameObject.SetActive(!string.IsNullOrEmpty(data.Message));

    // Each league spans three consecutive values, so League 7 gives league icon 2 and division
    // icon 1.
    int leagueId     = data.PlayerData.League / 3;
    int divisionId   = data.PlayerData.League % 3;

    if (leagueId < _leagueIcons.Length) {
      _league.sprite = _leagueIcons[leagueId];
    }
    else {
      Tracer.LogError("image not found for league: " + data.PlayerData.League);
    }

    _league.SetNativeSize();

    _division.sprite = _divisionIcons[divisionId];
    _division.SetNativeSize();

    // Level and donate level are shown one higher than stored, so a stored 0 displays as 1.
    _level.text       = ("lvl_formatted").Localize(data.PlayerData.Level + 1);
    _rating.text      = Formatter.SplitNumber(data.PlayerData.Rating);
    _donateLevel.text = (data.PlayerData.ClanDonateLevel + 1).ToString();

    CreateButtons();
  }

  public void Clear() {

  }

  public void OnDeclineClicked() {
    Decline?.Invoke(this);
  }

  public void OnAcceptClicked() {
    if (_acceptable) {
      Accept?.Invoke(this);
    }
  }

  #endregion

  public event Action<ClanRequestElement> Accept;
  public event Action<ClanRequestElement> Decline;

  public event Action<string, string> Visit;

  #region Кнопки действий

  /// <summary>
  /// Drops all subscribers so handlers on other objects are no longer reachable through this
  /// destroyed row.
  /// </summary>
  private void OnDestroy() {
    Accept    = null;
    Decline   = null;
    Visit     = null;
  }

  private void CreateButtons() {
    var buttons = GetTooltipButtons();
    // With no buttons the tooltip is disabled outright. Otherwise its content is filled each time
    // the tooltip is created.
    if (buttons.Count > 0) {
      _tooltip.OnTooltipCreated += OnTooltipCreated;
    }
    else {
      _tooltip.enabled = false;
    }
  }

  private List<ButtonCallbackEntry> GetTooltipButtons() {
    var list = new List<ButtonCallbackEntry>();
    // The visit button is offered only when something listens to Visit and both the map and user
    // IDs are present. Its handler closes the tooltip before raising Visit.
    if (Visit != null && !string.IsNullOrEmpty(Data.PlayerData.MapId) && !string.IsNullOrEmpty(Data.PlayerData.UserId)) {
      list.Add(new ButtonCallbackEntry("chat_button_visit".Localize(), () => {
        _tooltip.Close();
        if (Visit != null) {
          Visit(Data.PlayerData.MapId, Data.PlayerData.UserId);
        }
      }));
    }
    return list;
  }

  private void OnTooltipCreated(HelpTooltipContentBase tooltip) {
    (tooltip as ClanMemberTooltip).Init(Data.PlayerData.Name, Data.Message, GetTooltipButtons());
  }

  #endregion
}
}
