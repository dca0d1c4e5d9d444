/*
 * Lists a clan's pending join requests under a foldout, creating one ClanRequestElement per entry.
 * Accept and decline are forwarded to the clan manager with the requester's user ID, and the row
 * is then removed. CanAcceptRequests is pushed to every row, and the label keeps the current
 * request count.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Clans.Data;
using Rambo.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans {
public class ClanRequestsGroupElement : MonoBehaviour {
  [SerializeField]
  private ClanRequestElement _clanRequestPrefab;

  [SerializeField]
  private Text _requestsFoldoutLabel;

  [SerializeField]
  private RectTransform _arrow;

  [SerializeField]
  private VerticalLayoutGroup _requestsContainer;

  [SerializeField]
  private LayoutElement _layoutElement;

  [SerializeField]
  private float _topPadding = 10;

  private bool _opened;
  private bool _canAcceptRequests = true;

  private ClanManager         _clanManager;
  private Action<string, string> _visitCallback;
  /// <summary>
  /// Tracks the live rows so that CanAcceptRequests and removal can reach them.
  /// </summary>
  private readonly List<ClanRequestElement> _requests = new List<ClanRequestElement>();

  #region Properties

  /// <summary>
  /// Unchanged values are ignored. Rows created later by Init receive the current value.
  /// </summary>
  public bool CanAcceptRequests {
    set {
      if (_canAcceptRequests == value) {
        return;
      }
      _canAcceptRequests = value;

      foreach (ClanRequestElement request in _requests) {
        request.Acceptable = _canAcceptRequests;
      }
    }
  }

  #endregion

  #region Methods

  public Vector2 GetSize() {
    return new Vector2(_layoutElement.preferredWidth, _layoutElement.preferredHeight);
  }

  public void Init(Dictionary<string, ClanRequesterData> requests, ClanManager clanManager, Action<string, string> visitCallback) {
    _visitCallback = visitCallback;
    _requests.Clear();
    _clanManager = clanManager;
    _requestsFoldoutLabel.text = "clan_requests".Localize(requests.Count);

    foreach (var pair in requests) {
      var request = _clanRequestPrefab.gameObject.InstantiateInParent<ClanRequestElement>(_requestsContainer.transform, false);
      // Visit is subscribed before Init because the row decides during Init whether to offer a
      // visit button.
      request.Visit      += OnVisit;
      request.Init(pair.Value);
      request.Acceptable  = _canAcceptRequests;
      request.Accept     += OnAccepted;
      request.Decline    += OnDeclined;
      _requests.Add(request);
    }

    (_requestsContainer.transform as RectTransform).anchoredPosition = new Vector2(0, -_topPadding);

    // The container's visibility follows the current foldout state, so a refresh keeps the list
    // open or closed.
    _requestsContainer.gameObject.SetActive(_opened);
  }

  public void OnRequestsFoldoutClicked() {
    _opened = !_opened;
    _requestsContainer.gameObject.SetActive(_opened);
    _arrow.localScale = new Vector3(1, _opened ? -1 : 1, 1);

    // Forcing an immediate rebuild lets the group's size reflect the shown or hidden rows in the
    // same frame.
    LayoutRebuilder.ForceRebuildLayoutImmediate(gameObject.RectTransform());
  }

  private void OnAccepted(ClanRequestElement item) {
    _clanManager.AcceptClanRequest(item.Data.PlayerData.UserId);
    RemoveRequestView(item);
  }

  private void OnDeclined(ClanRequestElement item) {
    _clanManager.RejectClanRequest(item.Data.PlayerData.UserId);
    RemoveRequestView(item);
  }

  private void OnVisit(string mapId, string userId) {
    if (_visitCallback != null) {
      _visitCallback(mapId, userId);
    }
  }

  private void RemoveRequestView(ClanRequestElement item) {
    // When only the row being removed is left, the whole group is destroyed instead of showing an
    // empty list. Otherwise, with three rows, the label drops to a count of two.
    if (_requestsContainer.transform.childCount <= 1) {
      Destroy(gameObject);
      return;
    }

    _requests.Remove(item);
    _requestsFoldoutLabel.text = "clan_requests".Localize(_requests.Count);

    Destroy(item.gameObject);
  }

  #region Events

  private void OnDestroy() {
    _clanManager    = null;
    _visitCallback  = null;
  }

  #endregion

  #endregion
}
}
