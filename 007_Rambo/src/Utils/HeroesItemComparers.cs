using System.Collections.Generic;
using Rambo.Models;
using Rambo.Services.ModelServices;

namespace Rambo.Utils
{
    // The sort keys of hero id lists; MetaComparer chains them. Without reversive a hero that has
    // the property sorts first, with it last.

    /// <summary>
    /// Heroes the player has not looked at yet come first.
    /// </summary>
    public class NewHeroesItemComparer : IComparer<int>
    {
        private readonly IDataCenter _dataCenter;

        public NewHeroesItemComparer(IDataCenter dataCenter)
        {
            _dataCenter = dataCenter;
        }

        public int Compare(int a, int b)
        {
            bool newA = _dataCenter.HeroesModel.IsNewHero(a);
            bool newB = _dataCenter.HeroesModel.IsNewHero(b);
            if (newA == newB)
                return 0;

            return newA ? -1 : 1;
        }
    }

    /// <summary>
    /// Free heroes, those with no squad, base, mine or chain to serve.
    /// </summary>
    public class InactiveHeroesItemComparer : IComparer<int>
    {
        private readonly IDataCenter _dataCenter;
        private readonly bool _reversive;

        public InactiveHeroesItemComparer(IDataCenter dataCenter, bool reversive = false)
        {
            _dataCenter = dataCenter;
            _reversive = reversive;
        }

        public int Compare(int a, int b)
        {
            bool freeA = _dataCenter.HeroesModel.GetHeroAction(a).Type == HeroActionType.Free;
            bool freeB = _dataCenter.HeroesModel.GetHeroAction(b).Type == HeroActionType.Free;
            return HeroesItemComparerTools.Order(freeA, freeB, _reversive);
        }
    }

    /// <summary>
    /// Heroes in a squad; two of them are ordered by the squad id.
    /// </summary>
    public class SquadHeroesItemComparer : IComparer<int>
    {
        private readonly IDataCenter _dataCenter;
        private readonly bool _reversive;

        public SquadHeroesItemComparer(IDataCenter dataCenter, bool reversive = false)
        {
            _dataCenter = dataCenter;
            _reversive = reversive;
        }

        public int Compare(int a, int b)
        {
            var actionA = _dataCenter.HeroesModel.GetHeroAction(a);
            var actionB = _dataCenter.HeroesModel.GetHeroAction(b);
            bool squadA = actionA.Type == HeroActionType.Squad;
            bool squadB = actionB.Type == HeroActionType.Squad;
            if (squadA && squadB)
                return (actionA.SquadId ?? 0).CompareTo(actionB.SquadId ?? 0);

            return HeroesItemComparerTools.Order(squadA, squadB, _reversive);
        }
    }

    /// <summary>
    /// Heroes placed on the base or on a mine.
    /// </summary>
    public class BasesMinesHeroesItemComparer : IComparer<int>
    {
        private readonly IDataCenter _dataCenter;
        private readonly bool _reversive;

        public BasesMinesHeroesItemComparer(IDataCenter dataCenter, bool reversive = false)
        {
            _dataCenter = dataCenter;
            _reversive = reversive;
        }

        public int Compare(int a, int b)
        {
            return HeroesItemComparerTools.Order(IsOnBaseOrMine(a), IsOnBaseOrMine(b), _reversive);
        }

        private bool IsOnBaseOrMine(int heroId)
        {
            var type = _dataCenter.HeroesModel.GetHeroAction(heroId).Type;
            return type == HeroActionType.Base || type == HeroActionType.Mine;
        }
    }

    /// <summary>
    /// Heroes the player has locked against sacrifice.
    /// </summary>
    public class LockedHeroesItemComparer : IComparer<int>
    {
        private readonly IDataCenter _dataCenter;
        private readonly bool _reversive;

        public LockedHeroesItemComparer(IDataCenter dataCenter, bool reversive = false)
        {
            _dataCenter = dataCenter;
            _reversive = reversive;
        }

        public int Compare(int a, int b)
        {
            return HeroesItemComparerTools.Order(IsLocked(a), IsLocked(b), _reversive);
        }

        private bool IsLocked(int heroId)
        {
            var hero = _dataCenter.HeroesModel.GetHero(heroId);
            return hero != null && hero.Data.locked == true;
        }
    }

    /// <summary>
    /// Heroes with the higher fusion counter.
    /// </summary>
    public class FuseHeroesItemComparer : IComparer<int>
    {
        private readonly IDataCenter _dataCenter;
        private readonly bool _reversive;

        public FuseHeroesItemComparer(IDataCenter dataCenter, bool reversive = false)
        {
            _dataCenter = dataCenter;
            _reversive = reversive;
        }

        public int Compare(int a, int b)
        {
            int counterA = GetFusionCounter(a);
            int counterB = GetFusionCounter(b);
            if (counterA == counterB)
                return 0;

            return HeroesItemComparerTools.Order(counterA > counterB, counterB > counterA, _reversive);
        }

        private int GetFusionCounter(int heroId)
        {
            var hero = _dataCenter.HeroesModel.GetHero(heroId);
            return hero != null ? hero.Data.fusionCounter : 0;
        }
    }

    internal static class HeroesItemComparerTools
    {
        /// <summary>
        /// The one that has the property first, or last when reversive; equal otherwise.
        /// </summary>
        public static int Order(bool hasA, bool hasB, bool reversive)
        {
            if (hasA == hasB)
                return 0;

            return hasA == reversive ? 1 : -1;
        }
    }
}
