/*
 * Maps sound categories to sound names set in the Unity inspector and looks them up by linear
 * scan.
 */
using Elravan.Audio;
using Elravan.Log;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rambo.Common
{
    [System.Serializable]
    public class AudioDataEntry
    {
        public AudioLibrary Type;
        public string Sound;
    }

    [System.Serializable]
    public class AudioMap
    {
        [SerializeField]
        private AudioDataEntry[] _audios;

        [SerializeField, HideInInspector]
        private bool _foldout = false;

        public string GetSound(AudioLibrary type)
        {
            // Returns the first matching entry, so a duplicated type hides its later entries.
            foreach (var data in _audios)
            {
                if (data.Type == type)
                {
                    return data.Sound;
                }
            }

            // With no match, logs every known type and returns null.
            Tracer.LogWarning("No audios with type: " + type + "\n" + string.Join(", ", _audios.Select(a => a.Type.ToString()).ToArray()));
            return null;
        }

        public HashSet<string> GetSoundsList()
        {
            var soundsList = new HashSet<string>();
            // Collects distinct sound names and skips empty ones.
            foreach (var sound in _audios)
            {
                if (!string.IsNullOrEmpty(sound.Sound))
                {
                    soundsList.Add(sound.Sound);
                }
            }
            return soundsList;
        }
    }
}
