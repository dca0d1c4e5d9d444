using System;
using System.Collections.Generic;
using Elravan.Audio;
using UnityEngine;

namespace Rambo.Battle.Visualization
{
    /// <summary>
    /// Plays the animations of a unit or building by type, with the sound set up for each; a
    /// looping sound runs until the next sound or StopAnimation.
    /// </summary>
    public abstract class AnimatorBase : MonoBehaviour
    {
        private string _loopedSound;
        private bool _soundMuted;

        /// <summary>
        /// The object whose renderer shows the animation.
        /// </summary>
        public abstract GameObject RendererGameObject { get; }

        public abstract bool IsPlaying { get; }

        /// <summary>
        /// Switches to the cheaper animations of low quality, where the animator has them.
        /// </summary>
        public abstract void SwitchToLow(bool low);

        /// <summary>
        /// Drops the animations a preview must not show.
        /// </summary>
        public abstract void SetPreviewMode();

        public abstract bool HasAnimation(AnimationType animationType);

        public abstract void SetAnimationSpeed(AnimationType animationType, float speed);

        /// <summary>
        /// Returns the clip played, or null when the animator has none of the type; onPlayed runs
        /// when the clip has played (at once when there is none).
        /// </summary>
        public abstract string PlayAnimation(AnimationType animationType, Action<AnimationType> onPlayed = null, bool muteSound = false);

        public abstract void StopAnimation();

        /// <summary>
        /// Every sound the animations may play, so they can be loaded beforehand.
        /// </summary>
        public abstract HashSet<string> GetSoundsList();

        protected void PlaySound(string sound, bool loop, bool mute)
        {
            if (string.IsNullOrEmpty(sound) || AudioSystem.Instance == null)
                return;

            StopLoopedSound();
            AudioSystem.Instance.PlaySound(sound, AudioTags.Sound, loop);
            if (mute || _soundMuted)
                AudioSystem.Instance.MuteSound(sound, true);

            if (loop)
                _loopedSound = sound;
        }

        /// <summary>
        /// Silences the looping sound under way and the sounds played after (the model is off
        /// screen), or lets them be heard again.
        /// </summary>
        public void SetMuteSound(bool mute)
        {
            _soundMuted = mute;
            if (_loopedSound != null && AudioSystem.Instance != null)
                AudioSystem.Instance.MuteSound(_loopedSound, mute);
        }

        protected void StopLoopedSound()
        {
            if (_loopedSound == null)
                return;

            // The audio system may already be gone when the animator is destroyed with the scene.
            if (AudioSystem.Instance != null)
                AudioSystem.Instance.StopSoundLoop(_loopedSound);
            _loopedSound = null;
        }
    }
}
