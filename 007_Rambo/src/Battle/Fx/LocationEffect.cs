/*
 * Base component for battle location effects. Owners hand it data through SetUnits, SetMapItems,
 * SetLocation and Init, which are all empty here. They then call StartEffect and StopEffect, which
 * track activation, shake the camera when _cameraShake is set and play the sound configured for
 * each SoundType. When an ExternalEffectState is attached, Update stops an activated effect as
 * soon as that state reports inactive.
 */
using System;
using System.Collections.Generic;
using evtedor.battle;
using Rambo.Battle.View;
using Rambo.Common;
using Rambo.Fx;
using UnityEngine;
using haxe.root;
using Array = haxe.root.Array;

namespace Rambo.Battle.Fx
{
    public class LocationEffect : MonoBehaviour
    {
        public int Id { get; set; }
        private bool _activated;

        public bool _useDir;
        public bool _cameraShake;

        private ExternalEffectState _effectState;

        /// <summary>
        /// Pairs a SoundType with the sound name handed to the audio system.
        /// </summary>
        [Serializable]
        protected class SoundItem
        {
            public SoundType Name;
            public string Value = null!;
        }

        protected enum SoundType
        {
            Start,
            StartAfferDelay,
            Stop,
        }

        [SerializeField]
        protected SoundItem[] _sounds = null!;

        private void Update()
        {
            if(_effectState == null)
            {
                return;
            }

            // Only an effect that was started and not yet stopped reacts, so Update calls
            // StopEffect at most once per start.
            if(_activated && !_effectState.IsActive)
            {
                StopEffect();
            }
        }

        public virtual void Init(State state, Array args, IFxDataProvider fxDataProvider)
        {
        }

        public virtual void SetMapItems(Dictionary<int, MapItem> mapItems)
        {
        }

        public virtual void SetUnits(Dictionary<int, UnitView> units)
        {
        }

        public virtual void SetLocation(string locationId)
        {
        }

        public void SetExternalState(ExternalEffectState effectState)
        {
            _effectState = effectState;
        }

        public virtual void StartEffect()
        {
            _activated = true;

            if (_cameraShake)
            {
                CameraManager.Instance.ActiveCamera.GetComponent<CameraShake>().BeginShake();
            }

            PlaySound(SoundType.Start);
        }

        public virtual void StopEffect()
        {
            _activated = false;
            PlaySound(SoundType.Stop);
        }

        public virtual void ResetEffect()
        {
        }

        /// <summary>
        /// Effects with no timing of their own count as complete at once; BattleTimeEffect
        /// overrides this.
        /// </summary>
        public virtual Boolean IsComplete
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the first entry whose Name matches, so later duplicates are ignored; returns
        /// null when none matches.
        /// </summary>
        protected string? GetSound(SoundType name)
        {
            for (var i = 0; i < _sounds.Length; i++)
            {
                var sound = _sounds[i];
                if (sound.Name == name)
                {
                    return sound.Value;
                }
            }
            return null;
        }

        protected void PlaySound(SoundType name)
        {
            var sound = GetSound(name);
            if (sound != null)
            {
                Elravan.Audio.AudioSystem.Instance.PlaySound(sound);
            }

        }

        /// <summary>
        /// Collects the distinct non-empty sound names; a null array gives an empty set.
        /// </summary>
        public HashSet<string?> GetSoundsList()
        {
            var list = new HashSet<string?>();
            if (_sounds != null)
            {
                foreach (var sound in _sounds)
                {
                    if (!string.IsNullOrEmpty(sound.Value))
                    {
                        list.Add(sound.Value);
                    }
                }
            }
            return list;
        }

    }
}
