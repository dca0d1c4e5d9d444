using UnityEngine;

namespace Rambo.Utils
{
    /// <summary>
    /// Counts the frames of each second and keeps the lowest, highest and average rate since the
    /// last Clear. The second that is still running is not counted.
    /// </summary>
    public class FpsMeter : MonoBehaviour
    {
        private float _secondStart;
        private int _framesInSecond;
        private int _seconds;
        private int _framesTotal;

        public int MinFps { get; private set; }
        public int MaxFps { get; private set; }

        /// <summary>
        /// Frames per whole second, rounded down; 0 until a second has passed.
        /// </summary>
        public int AverageFps
        {
            get { return _seconds > 0 ? _framesTotal / _seconds : 0; }
        }

        /// <summary>
        /// The rate of the last whole second.
        /// </summary>
        public int CurrentFps { get; private set; }

        public void Clear()
        {
            MinFps = 0;
            MaxFps = 0;
            CurrentFps = 0;
            _seconds = 0;
            _framesTotal = 0;
            _framesInSecond = 0;
            _secondStart = Time.realtimeSinceStartup;
        }

        private void Awake()
        {
            Clear();
        }

        private void Update()
        {
            _framesInSecond++;
            float now = Time.realtimeSinceStartup;
            if (now - _secondStart < 1f)
                return;

            CurrentFps = _framesInSecond;
            MinFps = _seconds == 0 ? CurrentFps : Mathf.Min(MinFps, CurrentFps);
            MaxFps = Mathf.Max(MaxFps, CurrentFps);
            _framesTotal += CurrentFps;
            _seconds++;

            _framesInSecond = 0;
            _secondStart = now;
        }
    }
}
