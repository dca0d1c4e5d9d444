/*
 * Names each sound and music entry the audio code can play, from UI clicks and chest openings to
 * battle effects, music and jingles. None is value zero.
 */
namespace Elravan.Audio;

public enum AudioLibrary
{
    None,
    MapItemSelect,
    BattleSetTarget,
    BattleObjectDestroyed,
    OpenChest,
    OpenChestNoDrum,
    BattleSpawnUnit,
    BattleShooting,
    BattleEnergyReceived,
    BattleEnergyNeeded,
    CollectResources,
    BuildingComplete,
    BuildingCanceled,
    StartMoving,
    EndMoving,
    TabSwitched,
    Fireworks,
    Sound_open_map,
    Sound_open_window,
    Sound_click,
    Music_battle,
    Music_base,
    Jingle_start,
    Jingle_win,
    Jingle_loose
}
