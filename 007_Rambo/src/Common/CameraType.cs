/*
 * Identifies which camera view is in use, from the global maps to an island view and a preview.
 */
namespace Rambo.Common
{
    public enum CameraType
    {
        GlobalMap,
        LocalIsland,
        ClanGlobalMap,
        NpcChainGlobalMap,
        PreviewCamera,
    }
}
