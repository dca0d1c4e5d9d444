/*
 * Tracks which sound bundles are loaded and which battle sound names are waiting to be requested.
 * Load asks the resource storage for the bundle named by the lowercased enum member, e.g.
 * AudioBattle becomes audiobattle, records it when loaded and runs the caller's callback. Names
 * collected before the battle bundle loads are requested from storage at that moment and then
 * forgotten. Reset unloads every recorded bundle and empties both sets.
 */
using System;
using System.Collections.Generic;
using Elravan.Resources;

namespace Elravan.Audio;

/// <summary>
/// Loads the bundles of the game's sounds: the common ones, the home base's, and the battle's,
/// which also brings in the sounds the battle's units and effects collected.
/// </summary>
public class RamboAudioBundleLoader
{
    public enum Bundle
    {
        AudioCommon,
        AudioBase,
        AudioBattle
    }

    private static RamboAudioBundleLoader _instance;

    private readonly HashSet<Bundle> _loaded = new HashSet<Bundle>();
    private readonly HashSet<string> _battleSounds = new HashSet<string>();

    public static RamboAudioBundleLoader Instance
    {
        get { return _instance ?? (_instance = new RamboAudioBundleLoader()); }
    }

    public void Load(Bundle bundle, Action onLoaded)
    {
        var storage = ResourceStorage.Instance;
        // Without a storage the callback still runs, but the bundle isn't recorded, so
        // HasLoadedBundles stays false.
        if (storage == null)
        {
            onLoaded();
            return;
        }

        storage.LoadBundle(bundle.ToString().ToLowerInvariant(), name =>
        {
            _loaded.Add(bundle);
            if (bundle == Bundle.AudioBattle)
                LoadBattleSounds(storage);
            onLoaded();
        });
    }

    public bool HasLoadedBundles()
    {
        return _loaded.Count > 0;
    }

    public void CollectBattleSounds(IEnumerable<string> sounds)
    {
        // Null and empty names are skipped, and the set keeps each name only once.
        if (sounds == null)
            return;

        foreach (var sound in sounds)
        {
            if (!string.IsNullOrEmpty(sound))
                _battleSounds.Add(sound);
        }
    }

    public void Reset()
    {
        var storage = ResourceStorage.Instance;
        if (storage != null)
        {
            foreach (var bundle in _loaded)
                storage.UnLoadBundle(bundle.ToString().ToLowerInvariant());
        }

        _loaded.Clear();
        _battleSounds.Clear();
    }

    private void LoadBattleSounds(ResourceStorage storage)
    {
        // Each asset is requested with an empty callback only to start its load. Names collected
        // after this point wait for the next load of the battle bundle.
        foreach (var sound in _battleSounds)
            storage.Get<UnityEngine.Object>(sound).GetAsset(clip => { });
        _battleSounds.Clear();
    }
}
