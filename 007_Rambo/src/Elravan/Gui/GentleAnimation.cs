/*
 * Drives a Unity Animation component and times callbacks with a coroutine that waits out the
 * clip's length rather than reading the animation's state. Play adds the clip to the Animation if
 * needed, cancels any earlier wait, starts the clip and starts a new wait. SetOnPercentPlayed arms
 * a one-shot callback that the next Play takes over. Stop ends the Animation, the wait and any
 * armed callback.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Elravan.Gui
{
    /// <summary>
    /// Plays a view's clips (open, close, show...) on its Animation and calls back with the clip's
    /// name when the clip ends, or, through SetOnPercentPlayed, when the next clip played reaches
    /// a share of its length.
    /// </summary>
    [RequireComponent(typeof(Animation))]
    public class GentleAnimation : MonoBehaviour
    {
        [SerializeField] private AnimationClip[] _clips = new AnimationClip[0];

        private Action<string> _onPercentPlayed;
        private float _percent;
        private Coroutine _waiting;

        public void PlayClipByIndex(int index, Action<string> onFinished)
        {
            // An invalid index or an empty slot still answers, with null as the name, so callers
            // waiting on it can go on.
            if (index < 0 || index >= _clips.Length || _clips[index] == null)
            {
                if (onFinished != null)
                    onFinished(null);
                return;
            }

            Play(_clips[index], onFinished);
        }

        public void Play(string clipName)
        {
            var animation = GetComponent<Animation>();
            var clip = animation.GetClip(clipName);
            if (clip == null)
            {
                // An unknown name gets an empty clip of zero length, so its wait ends almost at
                // once.
                clip = new AnimationClip { name = clipName };
                animation.AddClip(clip, clipName);
            }

            Play(clip, null);
        }

        public void SetOnPercentPlayed(Action<string> onPercentPlayed, float percent)
        {
            _onPercentPlayed = onPercentPlayed;
            _percent = percent;
        }

        public void Stop()
        {
            GetComponent<Animation>().Stop();
            if (_waiting != null)
                StopCoroutine(_waiting);
            _waiting = null;
            _onPercentPlayed = null;
        }

        private void Play(AnimationClip clip, Action<string> onFinished)
        {
            var animation = GetComponent<Animation>();
            if (animation.GetClip(clip.name) == null)
                animation.AddClip(clip, clip.name);

            if (_waiting != null)
                StopCoroutine(_waiting);

            var onPercentPlayed = _onPercentPlayed;
            // With no callback armed, percent 1 makes the first wait the whole clip and the second
            // wait zero.
            var percent = _onPercentPlayed != null ? _percent : 1f;
            _onPercentPlayed = null;

            animation.Play(clip.name);
            _waiting = StartCoroutine(WaitClip(clip, percent, onPercentPlayed, onFinished));
        }

        private IEnumerator WaitClip(AnimationClip clip, float percent, Action<string> onPercentPlayed, Action<string> onFinished)
        {
            // Example: a 2-second clip with percent 0.25 calls onPercentPlayed after 0.5 s and
            // onFinished after 2 s in all. Both waits use scaled time.
            yield return new WaitForSeconds(clip.length * percent);
            if (onPercentPlayed != null)
                onPercentPlayed(clip.name);

            yield return new WaitForSeconds(clip.length * (1f - percent));
            _waiting = null;
            if (onFinished != null)
                onFinished(clip.name);
        }
    }
}
