/*
 * Runs a chest effect as one step of the battle-end reward sequence. One of the Init methods
 * chooses what to show. Start creates an OpenChestManager from the shared logic and picks one of
 * three actions: opening a chest, showing a pack's results or showing chest results. Complete is
 * invoked with this task when the manager reports completion. The service container comes from the
 * object passed at construction, which calls back SetContainer.
 */
using System;
using Elravan.Common;
using Rambo.Fx.Chest;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Gui
{
    public class OpenChestTask : IBattleEndRewardAnimationTask, IContainerDependent
    {
        private string _chestId;
        private string _packId;
        private OpenChestResult[] _chestResult;
        private IServiceContainer _container;

        /// <summary>
        /// Delegates to the other constructor, using the shared logic as the container holder.
        /// </summary>
        public OpenChestTask(ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter) : this(logic)
        {

        }

        public OpenChestTask(IContainerDependent containerHolder)
        {
            containerHolder.ShareContainer(this);
        }

        public Action<IBattleEndRewardAnimationTask> Complete { get; set; }
        public Action<IBattleEndRewardAnimationTask> Error { get; set; }

        public int Priority
        {
            get { return 0; }
        }
        
        /// <summary>
        /// Resolved from the container on each access, so the container must be set before Start.
        /// </summary>
        private ISharedLogic _logic => _container.Use<ISharedLogic>();

        public void InitOpenChest(string chestId)
        {
            _chestId = chestId;
        }

        public void InitShowChestResult(string chestId, OpenChestResult[] chestResult)
        {
            _chestId = chestId;
            _chestResult = chestResult;
        }

        public void InitShowPackResult(string packId, OpenChestResult[] chestResult)
        {
            _packId = packId;
            _chestResult = chestResult;
        }

        public void Start()
        {
            var manager = new OpenChestManager(_logic);
            manager.Complete += EffectComplete;

            // Branches are checked in order, so when results are present a pack id wins over a
            // chest id. For example, InitShowChestResult followed by InitShowPackResult on one
            // instance shows the pack. With neither a chest id nor results, or with only a pack
            // id, Start throws.
            if (_chestId != null && _chestResult == null)
            {
                manager.OpenChest(_chestId);
            }
            else if (_packId != null && _chestResult != null)
            {
                manager.ShowPackResults(_packId, _chestResult);
            }
            else if (_chestId != null && _chestResult != null)
            {
                manager.ShowChestResult(_chestId, _chestResult, true);
            }
            else if (_chestId == null && _chestResult != null)
            {
                manager.ShowChestResult(_chestResult);
            }
            else
            {
                throw new Exception("OpenChestTask not initialized properly. _chestId or _chestResult missing");
            }
        }

        private void EffectComplete()
        {
            if (Complete != null)
            {
                Complete(this);
            }
        }

        public void Stop()
        {
        }

        public void SetContainer(IServiceContainer container)
        {
            _container = container;
        }

        public void OnContainerSet()
        {
        }

        public void ShareContainer(IContainerDependent to)
        {
            to.SetContainer(_container);
        }
    }
}
