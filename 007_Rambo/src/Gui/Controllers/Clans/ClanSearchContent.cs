/*
 * Shows a searchable, filterable list of clans in a carousel and opens an info dialog when a clan
 * is clicked. Init subscribes to the search field and to changes of the player's pending request
 * ID, then loads the list; searching, the filter toggles and request ID changes each reload it.
 * Each reload first stops any running list or info request. The result is reordered with the
 * player's requested clan first and handed to the carousel, which calls Create for item views.
 * Dispose unsubscribes and stops both requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Server;
using Rambo.Clans;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using static Rambo.Models.ClanInfoManager;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;
using QueryAPI = lanvetor.QueryAPI;
using ClanDataBase = lanvetor.rambo.clanData.ClanDataBase;
using ClanMember = lanvetor.rambo.clanData.ClanMember;
using DefData = lanvetor.rambo.defData.DefData;
using GameData = lanvetor.rambo.gameData.GameData;
using ISharedLogic = Rambo.SharedLogic.ISharedLogic;

namespace Rambo.Gui.Controllers.Clans {
internal class ClanSearchContent : MonoBehaviour, ICarouselFactory<ClanDataBase>, IDisposable {
  [SerializeField]
  private ClanElement _allianceItemPrefab;

  [SerializeField]
  private CustomInputField _allianceField;

  [SerializeField]
  private Button _searchButton;

  [SerializeField]
  private Text _searchButtonLabel;

  [SerializeField]
  private Text _bottomText;

  [SerializeField]
  private Toggle _onlyOpenToggle;

  [SerializeField]
  private Text _toggleOpenLabel;

  [SerializeField]
  private Toggle _onlyAvailableToggle;

  [SerializeField]
  private Text _toggleAvailableLabel;

  [SerializeField]
  private Text _noClansLabels;

  [SerializeField]
  private CarouselVerticalScroller _scroller;

  private Carousel<ClanDataBase> _carousel;
  /// <summary>
  /// Remembers whether the field was empty, so clearing it reloads the list only once, on the
  /// change from text to empty.
  /// </summary>
  private bool                   _isSearchNameEmpty = true;
  private bool                   _isInited;

  private ISharedLogic _logic;
  private IDataCenter  _dataCenter;
  private IGuiManager  _guiManager;
  private ClanListRequest     _clanListRequest;
  /// <summary>
  /// Identifies the clan info request in flight so it can be stopped later; null when none is
  /// running.
  /// </summary>
  private string              _clanInfoRequestClanId;

  #region View commands

  public ICarouselItem<ClanDataBase> Create(RectTransform parent) {
    ClanElement element = _allianceItemPrefab.gameObject.InstantiateInParent<ClanElement>(parent, false);
    // Each element receives the pending request ID current at creation. A change to that ID
    // triggers a full reload through OnRequestIdChanged.
    element.InitEnvironment(_logic.Data.self.clanRequestId, _dataCenter.PlayerModel, _logic.Defs, OnClanClicked);

    return element;
  }

  public void SetDefaultFilters(bool showOnlyOpen, bool showOnlyAvailable) {
    _onlyOpenToggle.isOn      = showOnlyOpen;
    _onlyAvailableToggle.isOn = showOnlyAvailable;
  }

  #endregion

  #region Запросы

  public void Init(ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager) {
    _logic    = logic;
    _dataCenter = dataCenter;
    _guiManager = guiManager;

    _bottomText.text          = ("clan_search_hint").Localize();
    _allianceField.Placeholder = ("clan_placeholder").Localize();
    // Removing the handler before adding it keeps repeated Init calls from stacking duplicate
    // handlers.
    _allianceField.Changed    -= OnChanged;
    _allianceField.Changed    += OnChanged;

    _logic.Data.self.clanRequestIdChanged -= OnRequestIdChanged;
    _logic.Data.self.clanRequestIdChanged += OnRequestIdChanged;

    _searchButtonLabel.text = ("search_button").Localize();
    _searchButton.interactable = false;
    _allianceField.Text = string.Empty;

    _toggleOpenLabel.text      = ("clan_onlyopen_toggle").Localize();
    _toggleAvailableLabel.text = ("clan_onlyavailable_toggle").Localize();

    _isInited = true;
    RequestClanList();
  }

  private void RequestClanList(bool showHints = false) {
    // Calls made before Init, such as from the toggle handlers, return at once because the logic
    // and data sources are not yet set.
    if (!_isInited) {
      return;
    }

    _scroller.Clear();

    DisposeClanInfoRequest();
    DisposeClanListRequest();

    int? playerLevel = null;
    int? playerRating = null;
    // With the availability filter on, the query also gets the player's rating and level, with the
    // level computed from experience and missing experience counted as 0. Otherwise both stay
    // null.
    if (_onlyAvailableToggle.isOn) {
      playerLevel  = _logic.Queries.GetLevel(_logic.Data.self.player.exp ?? 0);
      playerRating = _logic.Data.self.player.rating;
    }

    _clanListRequest = new ClanListRequest(ClanName, _onlyOpenToggle.isOn, playerLevel, playerRating,
                                           _logic.Data.self.player.region);

    _clanListRequest.Complete += (req) => {
      List<ClanDataBase> clans = _clanListRequest.Entries;

      if (_onlyAvailableToggle.isOn) {
        // Full clans are also dropped locally: with a limit of 30 members, a clan with 30 members
        // is removed.
        clans = clans.Where(clan => clan.members.Count < _logic.Defs.clan.maxMembers).ToList();
      }

      DisposeClanListRequest();
      OnClansReceived(clans, showHints);
    };

    _clanListRequest.Start();
  }

  private void DisposeClanListRequest() {
    if (_clanListRequest != null) {
      _clanListRequest.Stop();
      _clanListRequest = null;
    }
  }

  private void DisposeClanInfoRequest() {
    if (_clanInfoRequestClanId != null) {
      _dataCenter.ClanManager.StopRequestClanInfo(_clanInfoRequestClanId);

      _clanInfoRequestClanId = null;
    }
  }

  /// <summary>
  /// Lowercased and trimmed only when non-empty, so null or empty field text passes through
  /// unchanged.
  /// </summary>
  private string ClanName {
    get {
      string clanName = _allianceField.Text;
      if (!string.IsNullOrEmpty(clanName)) {
        clanName = clanName.ToLower().Trim();
      }

      return clanName;
    }
  }

  private void OnClanClicked(ClanDataBase clan) {
    bool onlyOpen = _onlyOpenToggle.isOn;
    bool onlyAvailable = _onlyAvailableToggle.isOn;
    // Stored so that RequestClanList and Dispose can stop this request if the list reloads first.
    _clanInfoRequestClanId = clan.id;
    _dataCenter.ClanManager.GetClanInfo(_clanInfoRequestClanId, false, info => {
                                          // The ID is cleared before the dialog opens because the
                                          // request has finished.
                                          DisposeClanInfoRequest();
                                          OnClanInfoReceived(info.clanData, onlyOpen, onlyAvailable);
                                        }, true);
  }

  private void OnClanInfoReceived(ClanDataBase clan, bool onlyOpen, bool onlyAvailable) {
    ClanInfoDialog dialog = _guiManager.ShowDialog<ClanInfoDialog>();
    dialog.Init(clan, () => { dialog.Close(); });
  }
  #endregion

  #region Gui interaction

  public void OnSearchClicked() {
    if (string.IsNullOrEmpty(ClanName)) {
      return;
    }

    // Hints are requested only for an explicit search, so an empty result there makes the active
    // filters pulse.
    StopAllCoroutines();
    RequestClanList(showHints: true);
  }

  public void OnChanged(string text) {
    // Leading spaces are stripped and written back to the field, so typing "  abc" leaves "abc".
    string filteredText = text.TrimStart(' ');

    if (!string.IsNullOrEmpty(filteredText)) {
      _searchButton.interactable = true;
      _isSearchNameEmpty         = false;
    }
    else {
      // Reloads the unfiltered list when the field has just been cleared.
      if (!_isSearchNameEmpty) {
        RequestClanList();
      }

      _isSearchNameEmpty         = true;
      _searchButton.interactable = false;
    }

    _allianceField.Text = filteredText;
  }

  public void OnOnlyOpenToggleChanged() {
    RequestClanList();
  }

  public void OnRequestIdChanged(string a) {
    RequestClanList();
  }

  public void OnOnlyAvailableToggleChanged() {
    RequestClanList();
  }

  #endregion

  #region Events

  private void OnClansReceived(List<ClanDataBase> entries, bool showHints) {
    _noClansLabels.gameObject.SetActive(entries.Count == 0);

    if (entries.Count > 0) {
      var sortedEntries = new List<ClanDataBase>();

      // ставим в начало клан  к которому у нас была последняя заявка
      foreach (ClanDataBase clanData in entries) {
        // The loop breaks right after removing the match, because continuing to enumerate a
        // modified list would throw.
        if (clanData.id == _logic.Data.self.clanRequestId) {
          sortedEntries.Add(clanData);
          entries.Remove(clanData);
          break;
        }
      }

      // The remaining clans are ordered by experience, highest first. With experiences 50, 120 and
      // 80, where the 50 clan is the requested one, the order becomes 50, 120, 80.
      entries.Sort(CompareClans);
      sortedEntries.AddRange(entries);

      _carousel = new Carousel<ClanDataBase>(_scroller, this);
      _carousel.Init(sortedEntries);
    }
    else if (showHints) {
      if (_onlyOpenToggle.isOn) {
        Pulse(_onlyOpenToggle.gameObject);
      }

      if (_onlyAvailableToggle.isOn) {
        Pulse(_onlyAvailableToggle.gameObject);
      }
    }
  }

  /// <summary>
  /// Higher exp sorts first, and equal values compare as 0.
  /// </summary>
  private int CompareClans(ClanDataBase clan1, ClanDataBase clan2) {
    if (clan1.exp > clan2.exp) {
      return -1;
    }

    if (clan1.exp < clan2.exp) {
      return 1;
    }

    return 0;
  }

  private void Pulse(GameObject go) {
    Animator animator = go.GetComponentInChildren<Animator>();
    if (animator != null) {
      // Plays the state named Exclaim on the first Animator found under the given object.
      animator.Play("Exclaim");
    }
    else {
      Tracer.LogWarning("Animator should be defined to play animation");
    }
  }

  public void Dispose() {
    _logic.Data.self.clanRequestIdChanged -= OnRequestIdChanged;

    DisposeClanInfoRequest();
    DisposeClanListRequest();

    _allianceItemPrefab.Close();
    if (_carousel != null) {
      _carousel.Clear();
    }
  }
  #endregion
}
}
