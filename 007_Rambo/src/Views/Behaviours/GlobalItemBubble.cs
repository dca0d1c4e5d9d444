/*
 * Drives one bubble on the global map through a set of Init methods, one per kind of map object.
 * Every Init starts with Reset, which rebinds the tap callbacks, makes the bubble fully visible,
 * clears the coordinates and the timer, and hides every optional part, so each kind shows only the
 * parts its own Init turns on. The reveal countdown is kept as an absolute Time.time value that
 * Update reads each frame. Showing or hiding runs an alpha fade on a CanvasGroup that is looked up
 * on first use.
 */
using System.Collections;
using System.Collections.Generic;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using Rambo.GlobalMap;
using Rambo.Gui;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// The bubble over a cell or a ship of a global map: its name, level and icon, in the enemy's
    /// colour when it is not the player's, and a countdown until what it hides is revealed. A tap
    /// on the bubble is a tap on its map object.
    /// </summary>
    public class GlobalItemBubble : MonoBehaviour
    {
        /// <summary>
        /// Seconds a fade takes to go from the current alpha to the target.
        /// </summary>
        private const float FadeDuration = 0.3f;

        /// <summary>
        /// What a hero cell gives: parts of a hero or an ability card.
        /// </summary>
        public enum RewardType
        {
            Parts,
            Ability
        }

        [SerializeField] private Text _name;
        [SerializeField] private Text _level;
        [SerializeField] private Image _icon;
        [SerializeField] private Image _background;
        [SerializeField] private Color _ownColor = Color.white;
        [SerializeField] private Color _enemyColor = Color.red;
        [SerializeField] private GameObject _lock;
        [SerializeField] private GameObject _partsMark;
        [SerializeField] private GameObject _abilityMark;
        [SerializeField] private GameObject _timer;
        [SerializeField] private Text _timerText;

        private CanvasGroup _canvasGroup;
        private Coroutine _fade;
        /// <summary>
        /// Time.time, in seconds, at which the countdown ends; -1 means no countdown is running.
        /// </summary>
        private float _revealTime = -1;

        /// <summary>
        /// Set only by the two cell Init methods; every other kind leaves it null after Reset.
        /// </summary>
        public Vector2? CellCoords { get; private set; }

        public bool Visible { get; private set; }

        private CanvasGroup CanvasGroup
        {
            // Cached after the first read, so later reads skip the component lookup.
            get { return _canvasGroup != null ? _canvasGroup : (_canvasGroup = gameObject.EnsureComponent<CanvasGroup>()); }
        }

        /// <summary>
        /// An open cell: its name and level.
        /// </summary>
        public void Init(GlobalMapItem cell, bool isEnemy, Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
        {
            Reset(callbacks);
            CellCoords = new Vector2(cell.Def.coords.x, cell.Def.coords.y);
            SetLabel(_name, cell.Name);
            SetLevel(cell.Level);
            SetEnemy(isEnemy);
        }

        /// <summary>
        /// A closed cell: only the level of what waits there.
        /// </summary>
        public void Init(GlobalMapItemView cellView, int? level, Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
        {
            Reset(callbacks);
            CellCoords = new Vector2(cellView.CellDef.coords.x, cellView.CellDef.coords.y);
            SetLevel(level);
            // A closed cell always gets the enemy colour; no owner flag is passed in.
            SetEnemy(true);
        }

        /// <summary>
        /// A hero cell shows its reward's icon, or keeps it hidden (a lock) until the reveal.
        /// </summary>
        public void InitHeroPartsCellBubble(RewardType rewardType, string icon, bool hidden,
            Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
        {
            Reset(callbacks);
            _partsMark.SetActive(rewardType == RewardType.Parts);
            _abilityMark.SetActive(rewardType == RewardType.Ability);
            _lock.SetActive(hidden);
            // A hidden reward passes a null icon, so the icon is turned off and only the lock
            // shows.
            SetIcon(hidden ? null : icon);
        }

        public void InitTemporaryBuffLocked(Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
        {
            Reset(callbacks);
            _lock.SetActive(true);
        }

        public void InitTemporaryBuffAvailable(string heroIcon, Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
        {
            Reset(callbacks);
            SetIcon(heroIcon);
        }

        public void InitInformersBase(Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks, Sprite icon)
        {
            Reset(callbacks);
            // Unlike SetIcon this takes a ready sprite, and a null sprite hides the icon.
            _icon.gameObject.SetActive(icon != null);
            _icon.sprite = icon;
        }

        /// <summary>
        /// A clan's carrier: the clan's name and level.
        /// </summary>
        public void InitHeavyShip(Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks, ClanDataBase clanData,
            DefData defs, bool isEnemy, int level)
        {
            Reset(callbacks);
            SetLabel(_name, clanData.name);
            SetLevel(level);
            SetEnemy(isEnemy);
        }

        /// <summary>
        /// A clan member's ship: the member's level.
        /// </summary>
        public void InitLightShip(Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks, bool isEnemy, int level)
        {
            Reset(callbacks);
            SetLevel(level);
            SetEnemy(isEnemy);
        }

        /// <summary>
        /// Counts down the milliseconds left, less those already passed; at zero or below there is
        /// no timer.
        /// </summary>
        public void SetRevealTimer(long timeLeft, long elapsed)
        {
            var left = timeLeft - elapsed;
            // Example: timeLeft 90000 and elapsed 30000 leave 60000 ms, so the countdown ends 60 s
            // after the current Time.time; 30000 and 45000 give -15000 and no timer.
            _revealTime = left > 0 ? Time.time + left / 1000f : -1;
            _timer.SetActive(left > 0);
            // Fills the text at once instead of waiting for the next Update.
            UpdateTimer();
        }

        public void SetInteractable(bool value)
        {
            // Clearing both stops taps on the bubble and lets them reach what lies behind it.
            CanvasGroup.interactable = value;
            CanvasGroup.blocksRaycasts = value;
        }

        public void SetVisibleWithFade(bool visible)
        {
            // A repeated call for the state already set does nothing, so a fade already running
            // toward it is not restarted.
            if (Visible == visible)
            {
                return;
            }

            Visible = visible;
            // Stopping the old fade first lets the new one start from whatever alpha it had
            // reached.
            if (_fade != null)
            {
                StopCoroutine(_fade);
            }

            // A coroutine cannot start on an inactive object, so then the alpha jumps straight to
            // the target.
            if (isActiveAndEnabled)
            {
                _fade = StartCoroutine(Fade(visible ? 1f : 0f));
            }
            else
            {
                CanvasGroup.alpha = visible ? 1f : 0f;
            }
        }

        private void Update()
        {
            // Only a running countdown costs work each frame.
            if (_revealTime >= 0)
            {
                UpdateTimer();
            }
        }

        private void UpdateTimer()
        {
            if (_revealTime < 0)
            {
                return;
            }

            var left = _revealTime - Time.time;
            // At the end the timer hides itself, and the -1 stops further work in Update.
            if (left <= 0)
            {
                _revealTime = -1;
                _timer.SetActive(false);
                return;
            }

            // The remaining seconds go back to milliseconds for the formatter.
            _timerText.text = Converter.MsToFormatedString((long)(left * 1000));
        }

        private IEnumerator Fade(float alpha)
        {
            var start = CanvasGroup.alpha;
            // t grows by each frame's delta; fading from 0 to 1, the alpha is about 0.5 after 0.15
            // s. The last step stops short of the target, so the assignment after the loop lands
            // on it exactly.
            for (float t = 0; t < FadeDuration; t += Time.deltaTime)
            {
                CanvasGroup.alpha = Mathf.Lerp(start, alpha, t / FadeDuration);
                yield return null;
            }

            CanvasGroup.alpha = alpha;
            // Clearing the handle tells SetVisibleWithFade that no fade is left to stop.
            _fade = null;
        }

        private void Reset(Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
        {
            GuiEventProxy.InitEventTrigger(gameObject, callbacks);

            // Reset shows the bubble at once, without a fade, and Visible is set to match.
            Visible = true;
            CanvasGroup.alpha = 1f;
            CellCoords = null;
            _revealTime = -1;

            SetLabel(_name, null);
            SetLevel(null);
            SetIcon(null);
            SetEnemy(false);
            _lock.SetActive(false);
            _partsMark.SetActive(false);
            _abilityMark.SetActive(false);
            _timer.SetActive(false);
        }

        private void SetIcon(string icon)
        {
            // Null or empty hides the icon object and leaves its sprite as it was.
            _icon.gameObject.SetActive(!string.IsNullOrEmpty(icon));
            if (!string.IsNullOrEmpty(icon))
            {
                _icon.SetLoadableSprite(icon);
            }
        }

        private void SetLevel(int? level)
        {
            SetLabel(_level, level.HasValue ? level.Value.ToString() : null);
        }

        private void SetEnemy(bool isEnemy)
        {
            _background.color = isEnemy ? _enemyColor : _ownColor;
        }

        private static void SetLabel(Text label, string text)
        {
            // An empty text hides its label, so fields left unset are not shown.
            label.gameObject.SetActive(!string.IsNullOrEmpty(text));
            label.text = text;
        }
    }
}
