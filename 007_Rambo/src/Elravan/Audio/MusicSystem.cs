using Assets.Scripts.Rambo.Audio;
using Elravan.Log;
using UnityEngine;

namespace Elravan.Audio;

/// <summary>
/// The game's music: one track at a time, and jingles over it. A headless player has no audio
/// device: what would be heard is logged.
/// </summary>
public class MusicSystem : MonoBehaviour
{
    private static MusicSystem _instance;

    private AudioLibrary? _music;

    public static MusicSystem Instance
    {
        get
        {
            if (_instance == null)
            {
                var gameObject = new GameObject("MusicSystem");
                DontDestroyOnLoad(gameObject);
                _instance = gameObject.AddComponent<MusicSystem>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Switches to the track; null stops the music.
    /// </summary>
    public void PlayMusic(AudioLibrary? music)
    {
        if (_music == music)
            return;

        _music = music;
        Resume();
    }

    public void PlayJingle(AudioLibrary jingle)
    {
        if (!AudioSystem.Instance.IsMuteByTags(AudioTags.Music))
            Tracer.Log("Jingle " + jingle, TagType.Game);
    }

    /// <summary>
    /// Plays the current track again, as after the application was paused.
    /// </summary>
    public void Resume()
    {
        if (_music.HasValue && !AudioSystem.Instance.IsMuteByTags(AudioTags.Music))
            Tracer.Log("Music " + _music.Value, TagType.Game);
    }
}
