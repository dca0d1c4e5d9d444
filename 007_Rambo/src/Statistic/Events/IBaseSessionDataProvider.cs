/*
 * Declares read-write session figures for statistics: memory use, sector and occupied object
 * counts, and NPC and PvP base counts, each with a float level and int minimum and maximum levels.
 */
using Rambo.Models;

namespace Rambo.Statistic.Events
{
    public interface IBaseSessionDataProvider
    {
        int MemoryUsage { get; set; }

        int SectorAmt { get; set; }
        int ObjectOccupiedAmt { get; set; }

        int NpcBaseAmt { get; set; }
        int PvpBaseAmt { get; set; }

        float NpcBaseLevel { get; set; }
        float PvpBaseLevel { get; set; }

        int NpcMinLevel { get; set; }
        int PvpMinLevel { get; set; }

        int NpcMaxLevel { get; set; }
        int PvpMaxLevel { get; set; }
    }
}
