/*
 * Decides per sound whether it may play, using per-tag mute statuses and a set of muted sound
 * names, and keeps track of running loops. The single instance is created on first access,
 * survives scene loads and reads the saved mute statuses in Awake. MuteSoundByTags updates those
 * statuses and saves them. A play request is dropped when a matching tag has both Mute and
 * DisablePlaying. It is recorded as a loop but not logged when only Mute applies, and logged
 * otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Rambo.Audio;
using Elravan.Log;
using Rambo.Utils;
using UnityEngine;

namespace Elravan.Audio;

/// <summary>
/// The game's sounds. A headless player has no audio device: a sound that would be heard is
/// logged, and looping sounds are kept until stopped. The mute status of each tag is kept in the
/// player's preferences.
/// </summary>
public class AudioSystem : MonoBehaviour
{
    private static AudioSystem _instance;

    private readonly Dictionary<AudioTags, MuteStatus> _muteStatuses = new Dictionary<AudioTags, MuteStatus>();
    private readonly Dictionary<string, AudioTags> _loops = new Dictionary<string, AudioTags>();
    private readonly HashSet<string> _mutedSounds = new HashSet<string>();

    public static AudioSystem Instance
    {
        get
        {
            // Unity's null check also treats a destroyed instance as null, so a new GameObject is
            // then made. AddComponent runs Awake at once, so the statuses are loaded before the
            // instance is returned.
            if (_instance == null)
            {
                var gameObject = new GameObject("AudioSystem");
                DontDestroyOnLoad(gameObject);
                _instance = gameObject.AddComponent<AudioSystem>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        foreach (var status in Preferences.MuteStatuses)
            _muteStatuses[status.Key] = status.Value;
    }

    public void PlaySound(AudioLibrary sound)
    {
        // Uses the enum member's name as the sound name, with the default Sound tag.
        PlaySound(sound.ToString());
    }

    public void PlaySound(string sound, AudioTags tags = AudioTags.Sound, bool looping = false, bool isEffect = false, AudioPriority priority = AudioPriority.Default)
    {
        if (string.IsNullOrEmpty(sound) || IsPlayingDisabled(tags))
            return;

        if (looping)
            _loops[sound] = tags;

        // A loop is recorded even when muted, so the stop methods still find it later.
        if (!IsMuteByTags(tags) && !_mutedSounds.Contains(sound))
            Tracer.Log("Sound " + sound + (looping ? " (loop)" : ""), TagType.Game);
    }

    public void MuteSound(string sound, bool mute)
    {
        if (mute)
            _mutedSounds.Add(sound);
        else
            _mutedSounds.Remove(sound);
    }

    public void StopSoundLoop(string sound)
    {
        if (sound != null)
            _loops.Remove(sound);
    }

    public void StopSoundsWithName(string sound)
    {
        StopSoundLoop(sound);
    }

    public void StopSoundsByTags(AudioTags tags)
    {
        // Copied to a list first because the dictionary can't change while it is enumerated. A
        // loop matches when it shares any bit with tags.
        foreach (var loop in _loops.Where(l => (l.Value & tags) != 0).ToList())
            _loops.Remove(loop.Key);
    }

    /// <summary>
    /// True when any of the tags is muted.
    /// </summary>
    public bool IsMuteByTags(AudioTags tags)
    {
        return _muteStatuses.Any(s => (s.Key & tags) != 0 && (s.Value & MuteStatus.Mute) != 0);
    }

    public void MuteSoundByTags(AudioTags tags, MuteStatus status)
    {
        // Every enum member that shares a bit with tags gets the status, so a mask of two tags
        // sets both entries. A zero-valued member never matches.
        foreach (AudioTags tag in System.Enum.GetValues(typeof(AudioTags)))
        {
            if ((tags & tag) != 0)
                _muteStatuses[tag] = status;
        }

        // A copy is handed over, so later changes to the live table reach preferences only through
        // another call here.
        Preferences.MuteStatuses = new Dictionary<AudioTags, MuteStatus>(_muteStatuses);
    }

    private bool IsPlayingDisabled(AudioTags tags)
    {
        // Needs exactly Mute|DisablePlaying. Any other combination, Mute alone included, still
        // lets the sound be tracked.
        return _muteStatuses.Any(s => (s.Key & tags) != 0 && s.Value == (MuteStatus.Mute | MuteStatus.DisablePlaying));
    }
}
