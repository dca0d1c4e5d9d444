using System;
using System.Collections.Generic;
using Rambo.Models;
using Rambo.Models.MapItemTickStateStrategies;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tools;
using lanvetor.rambo.defData;

namespace Rambo.Services.ModelServices
{
    /// <summary>
    /// Where the map items being changed stand: on the player's own map, changed by the player's
    /// commands and paid from the player's resources, or on the clan's carrier, changed by server
    /// commands and paid from the clan's resources, with what the member's role allows.
    /// </summary>
    public abstract class MapItemLocation : IDisposable
    {
        protected readonly ISharedLogic _logic;
        protected readonly IDataCenter _dataCenter;

        /// <summary>
        /// The storages' fill may have changed.
        /// </summary>
        public event Action FilledChanged;

        protected MapItemLocation(ISharedLogic logic, IDataCenter dataCenter)
        {
            _logic = logic;
            _dataCenter = dataCenter;
        }

        /// <summary>
        /// The carrier's location in a carrier state, the own map's otherwise.
        /// </summary>
        public static MapItemLocation Create(GameState state, ISharedLogic logic, IDataCenter dataCenter)
        {
            if (GameStateTools.IsCarrier(state))
                return new CarrierMapItemLocation(logic, dataCenter);

            return new OwnMapItemLocation(logic, dataCenter);
        }

        public abstract bool IsMovable(int itemId);
        public abstract bool IsHeroMovable(int itemId);
        public abstract bool IsHeroRemovable(int itemId);

        public abstract void BuyMapItem(string defId, int x, int y, bool spendReal);
        public abstract void BuyMapItemInSlot(string defId, string slotId, bool spendReal);
        public abstract void MoveMapItem(int itemId, int x, int y, Action callback);
        public abstract void SwapMapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2, Action callback);
        public abstract void FinishMapItemBuilding(int itemId);
        public abstract void AbortMapItemBuilding(int itemId);
        public abstract void StartMapItemUpgrade(int itemId, bool instantly, bool spendReal, Action callback);
        public abstract void FinishMapItemUpgrade(int itemId);
        public abstract void PlaceHero(int heroId, int x, int y);
        public abstract void MoveHeroToStorage(int itemId, int heroId);

        /// <summary>
        /// The strategy that ticks the damage of an item of this location.
        /// </summary>
        public abstract ITickingStateStrategy CreateDamageStrategy(IMapItemModel model);

        /// <summary>
        /// How full the storages of the resource are, from 0 to 1.
        /// </summary>
        public abstract float GetFilled(string resource);

        /// <summary>
        /// Checks the cost against the resources (and the free builders, when needed) and calls
        /// back with whether they are enough; a shortfall is offered first for real currency, or
        /// told to the player.
        /// </summary>
        public abstract void ProcessPurchasing(PlayerResources cost, bool checkBuilders, IGuiManager guiManager,
            ResourceSpendTool.Callback callback, Dictionary<string, int> materialCost = null);

        public virtual void Dispose()
        {
            FilledChanged = null;
        }

        protected void RaiseFilledChanged()
        {
            if (FilledChanged != null)
                FilledChanged();
        }

        protected static float Filled(long amount, long capacity)
        {
            return capacity > 0 ? Math.Min(1f, amount / (float)capacity) : 0f;
        }
    }
}
