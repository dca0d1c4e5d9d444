/*
 * Countdown bar for a timed process; all values are milliseconds. StartTick sets the total and the
 * elapsed time. Each frame, and on enable, the elapsed time is extrapolated from Time.time since
 * the last sync, clamped to [0, total] and passed to the base SetValue. The Recalculate override
 * formats the remaining time and sizes the fill. OnApplicationPause adds the real time spent
 * paused, measured with Environment.TickCount, to the elapsed baseline.
 */
using Elravan.Locale;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class TimeProgressBar : ProgressBar, ITimeProgressBar
    {
        [SerializeField] private CanvasGroup _canvasGroup;
        [SerializeField] private SpritesMap _spritesMap;
        [SerializeField] private Image _iconBackgroundSlot;

        /// <summary>
        /// Elapsed ms known at the last sync; combined with _startSyncTime it gives the current
        /// elapsed time.
        /// </summary>
        private long _initialElapsedTime;
        private float _lastUpdateTime;
        private float _startSyncTime;
        private long _totalTime;
        /// <summary>
        /// Environment.TickCount in ms, taken when the app pauses.
        /// </summary>
        private int _startPauseTick;
        public void StartTick(long totalTime, long elapsed = 0)
        {
            // The total is set first, so the capacity exists before the elapsed value is clamped
            // against it.
            SetTotalTime(totalTime);
            SetElapsedTime(elapsed);
        }

        public void SetTotalTime(long totalTime)
        {
            _totalTime = totalTime;
            SetCapacity(totalTime);
            UpdateProgress();
        }

        public void SetElapsedTime(long elapsedTime)
        {
            _initialElapsedTime = elapsedTime;
            _startSyncTime = Time.time;
            UpdateProgress();
        }

        private void UpdateProgress()
        {
            // Example: 5000 ms elapsed, synced at Time.time 10.0; at 12.5 this gives 7500 ms,
            // which is then clamped to the total.
            var timeElapsedSinceSync = _initialElapsedTime + (long)((Time.time - _startSyncTime) * 1000);
            var spentTime = (long) Mathf.Clamp(timeElapsedSinceSync, 0, _totalTime);
            SetValue(spentTime, false);
        }

        public void SetIcon(string iconKey)
        {
            if (_valueImage == null){
                return;
            }
            // A sprite from the map is used at native size. An unknown key falls back to loading
            // the sprite by key.
            var icon = _spritesMap.GetSprite(iconKey);
            if (icon != null)
            {
                _valueImage.sprite = _spritesMap.GetSprite(iconKey);
                _valueImage.SetNativeSize();
            }
            else
            {
                _valueImage.SetLoadableSprite(iconKey);
            }
        }

        public void ShowBackgroundSlot(bool show)
        {
            _iconBackgroundSlot.enabled = show;
            // When the slot is hidden, it shifts right by half the value image's preferred width,
            // and it shifts again on each call with false.
            if (!show)
            {
                _iconBackgroundSlot.transform.localPosition = new Vector2(_iconBackgroundSlot.transform.localPosition.x + _valueImage.gameObject.GetComponent<LayoutElement>().preferredWidth / 2, _iconBackgroundSlot.transform.localPosition.y);
            }
        }

        protected override void Recalculate(bool immediate)
        {
            // Remaining time is rounded up to whole seconds. Example: capacity 60000, current
            // 58500 gives 1500 ms, ceil(1.5) = 2, so 2000 ms is shown. The text is written only
            // once Locale is initialised.
            long ms = (long) Mathf.CeilToInt((_capacity - _currentValue)/1000f)*1000;
            if (Locale.IsInited) 
            {
                _valueText.text = string.Format(_format, Converter.MsToFormatedString(ms, false, false, false));
            }
            
            // Zero capacity gives progress 0 instead of a division by zero.
            if (_capacity == 0)
            {
                _progress = 0;
            }
            else
            {
                _progress = Mathf.Clamp(0,((float) _currentValue)/_capacity,1);
            }

            if (_progressBar != null)
            {
                // Sliced images scale width from _startRect instead of using fillAmount. Example:
                // width 200 at progress 0.25 gives 50.
                if (_progressBar.type == Image.Type.Sliced)
                {
                    _progressBar.rectTransform.sizeDelta =
                        new Vector2(_startRect.width*_progress, _startRect.height);

                }
                else
                {
                    _progressBar.fillAmount = _progress;
                }
            }
        }

        private void Update()
        {
            UpdateProgress();
        }
        private void OnEnable()
        {
            UpdateProgress();
        }
        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                _startPauseTick = System.Environment.TickCount;
            }
            else
            {
                // Pause length in ms is scaled by timeScale. The baseline then advances by game
                // time since the last sync plus the pause, and is re-synced. Example: a 30000 ms
                // pause at timeScale 1 adds 30000.
                int _diffTick = (int)((System.Environment.TickCount - _startPauseTick) * Time.timeScale);
                _initialElapsedTime = _initialElapsedTime +  (long)((Time.time - _startSyncTime) * 1000) + _diffTick;
                _startSyncTime = Time.time;
            }

        }

    }
}
