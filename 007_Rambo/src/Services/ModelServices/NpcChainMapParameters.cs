/*
 * Collects the map preview parameters for one npc chain cell. The constructor asks the chains
 * model for the cell's map id, location, ambient prefab and stat modifier, and fixes the mode as
 * read-only with the NpcChain damage source.
 */
using System.Collections.Generic;
using Rambo.Models;

namespace Rambo.Services.ModelServices
{
	public class NpcChainMapParameters : IMapPreviewParameters
	{
        public NpcChainMapParameters(NpcChainsModel model, int chainMapCellId)
        {
            NpcChainCellId = chainMapCellId;
            MapCellId = model.GetChainCellMapId(chainMapCellId);
            LocationId = model.GetChainCellLocation(chainMapCellId);
            AmbientPrefabId = model.GetChainCellAmbientPrefab(chainMapCellId);
            StatModifier = model.GetMapItemStatModifier(chainMapCellId);
        }

        public string LocationId { get; private set; }
        public string AmbientPrefabId { get; private set; }
        public MapItemStatModifier StatModifier { get; private set; }
        public string MapCellId { get; private set; }
        /// <summary>
        /// The type is nullable, but this constructor always sets it to the given chain cell id.
        /// </summary>
        public int? NpcChainCellId { get; private set; }
        /// <summary>
        /// Fixed to true, and DamageSource fixed to NpcChain, for every instance.
        /// </summary>
        public bool ReadOnlyMode { get { return true; } }
        public DamageSource DamageSource { get { return DamageSource.NpcChain; } }
        public List<string> BattleModifierIds { get; private set;}
    }
}
