/*
 * Lists tournament leagues as reward items and scrolls to the player's current league. Init stores
 * the back and close callbacks, creates one item per league from index 1 on, and starts a
 * coroutine. The coroutine hides the list for a frame, then positions the content clamped to its
 * ends. BackClicked closes the dialog before calling the back callback, and OnClose calls the
 * close callback.
 */
using System.Collections;
using System.Collections.Generic;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using System;

namespace Rambo.Gui.Controllers
{
    public class TournamentRewardsDialog : GuiController
    {
        [SerializeField]
        private TournamentRewardItem _leaguePrefab;
        [SerializeField]
        private ScrollRect _scrollRect;
        [SerializeField]
        private RectTransform _leaguesContainer;
        [SerializeField]
        private CanvasGroup _canvasGroup;

        private Action _backCallback;
        private Action _closeCallback;

        public void Init(Action backCallback, Action closeCallback)
        {
            _closeCallback = closeCallback;
            _backCallback = backCallback;

            var rewardsDialogItems = new List<TournamentRewardItem>();
            var leagues = _logic.Defs.tournament.leagues;
            // League 0 gets no item, and item i is initialised with (i, i - 1). Four leagues give
            // items for leagues 1, 2 and 3.
            for (var leagueIndex = 1; leagueIndex < leagues.Length; ++leagueIndex)
            {
                var leagueItem = _leaguePrefab.gameObject.InstantiateInParent<TournamentRewardItem>(_leaguesContainer, false);
                leagueItem.Init(_logic, leagueIndex, leagueIndex - 1);
                rewardsDialogItems.Add(leagueItem);
            }
            var currentLeague = _logic.Data.self.tournament != null ? _logic.Data.self.tournament.league : 0;

            // With no tournament or league 0, the first item is the target. League 3 maps to list
            // index 2, which is the item for league 3. This needs at least two leagues so the list
            // isn't empty.
            var needScrollTarget = rewardsDialogItems[currentLeague > 0 ? currentLeague - 1 : 0];

            var target = needScrollTarget.RectTransform();
            StartCoroutine(ScrollTo(target));
        }

        private IEnumerator ScrollTo(RectTransform item)
        {
            _canvasGroup.alpha = 0f;
            // Waiting to the end of the frame lets layout place the items first; alpha 0 hides the
            // jump meanwhile.
            yield return new WaitForEndOfFrame();

            float verticalPos = -item.anchoredPosition.y;
            var half = _scrollRect.RectTransform().rect.height / 2;
            _scrollRect.StopMovement();
            // The target is clamped between half the viewport height and the content height minus
            // that half. With a 600-high viewport and 2000-high content, an item at y -100 gives
            // 300, and one at y -1900 gives 1700.
            if (verticalPos < half)
            {
                _leaguesContainer.anchoredPosition = new Vector2(0, half);
            }
            else if (verticalPos > _leaguesContainer.rect.height - half)
            {
                _leaguesContainer.anchoredPosition = new Vector2(0, _leaguesContainer.rect.height - half);
            }
            else
            {
                _leaguesContainer.anchoredPosition = new Vector2(0, verticalPos);
            }
            _canvasGroup.alpha = 1f;
        }

        public void BackClicked()
        {
            // The dialog closes before the back callback runs.
            base.Close();
            if (_backCallback != null)
            {
                _backCallback();
            }
        }

        protected override void OnClose()
        {
            base.OnClose();

            if (_closeCallback != null)
            {
                _closeCallback();
            }
        }
    }
}
