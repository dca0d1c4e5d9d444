/*
 * Top-level states the game can be in, including loading states for the preview, the location and
 * the mine. None is zero.
 */
namespace Rambo;

public enum GameState
{
    None,
    Location,
    Fight,
    MapPreview,
    GlobalMap,
    OurMine,
    PreviewLoading,
    LocationLoading,
    OurMineLoading,
    OurCarrier,
    PeaceCarrierPreview,
    ClanWarCarrierPreview,
    ClanWarPlayerBasePreview,
    ClanGlobalMap,
    NpcChainGlobalMap
}
