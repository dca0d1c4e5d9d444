/*
 * Plays and stops sounds for a game object by looking up names in its audio map. Looped sounds are
 * tracked per category, so the same loop is not started twice and Stop acts only on loops started
 * here.
 */
using Elravan.Audio;
using Elravan.Log;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

namespace Rambo.Common.Tasks
{
    public class AudioData : MonoBehaviour
    {
        [SerializeField]
        private AudioMap _audioMap;

        private readonly List<AudioLibrary> _playingSounds = new List<AudioLibrary>();

        public void Play(AudioLibrary type, AudioPriority priority = AudioPriority.Default, bool loop = false)
        {
            var sound = _audioMap.GetSound(type);
            if (sound != null)
            {
                if (loop)
                {
                    // A loop already running for this type is not started again.
                    if (_playingSounds.Contains(type))
                    {
                        return;
                    }
                    _playingSounds.Add(type);
                }

                AudioSystem.Instance.PlaySound(sound, AudioTags.Sound, loop, priority: priority);
            }
            else
            {
                // AudioMap has already logged the missing type, so this adds the object's name.
                Tracer.LogWarning("in gameobject: " + gameObject.name);
            }
        }

        public void Stop(AudioLibrary type)
        {
            // One-shot sounds are never tracked, so Stop ignores them.
            if (_playingSounds.Contains(type))
            {
                AudioSystem.Instance.StopSoundLoop(_audioMap.GetSound(type));
                _playingSounds.Remove(type);
            }
        }

        public HashSet<string> GetSoundsList()
        {
            return _audioMap.GetSoundsList();
        }
    }
}
