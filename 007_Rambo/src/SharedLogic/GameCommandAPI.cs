/*
 * Extends the shared-logic command API with client-side follow-up work. Claiming a free chest
 * starts the chest-opening queue, and some commands are executed and then sent to the server as
 * one batch. Init must supply the ProcessingQueue and SetContainer the service container before
 * those paths run.
 */
namespace Rambo.SharedLogic
{
    using System.Collections.Generic;
    using Elravan.Audio;
    using Elravan.Common;
    using Elravan.Locale;
    using Elravan.Log;
    using Elravan.Notifications;
    using Elravan.Server;
    using Elravan.Server.Result;
    using Elravan.SharedLogic;
    using Rambo.Gui;
    using Rambo.Gui.Controllers;
    using lanvetor;
    using Rambo.Server;
    using Rambo.Services.ModelServices;
    using Rambo.Services.ModelServices.Events;
    using Rambo.Services.ViewServices;
    using Rambo.Statistic;
    using Rambo.Statistic.Events;
    using Rambo.Utils;
    using Rambo.Views.Common;
    using Server;
    using lanvetor.rambo.defData;
    using lanvetor.rambo.gameData;
    using UnityEngine;

    public class GameCommandAPI : CommandAPI, IContainerDependent
    {
        private ProcessingQueue _processing;
        private System.Action<Rambo.Gui.IBattleEndRewardAnimationTask> _onOpenChestQueueComplete;
        private IServiceContainer container;

        public GameCommandAPI(System.Action<string, haxe.root.Array, System.Action<object>> executor) : base(executor) {}
        
        public void Init(ProcessingQueue processing)
        {
            _processing = processing;
        }

        /// <summary>
        /// The callback given to base.ClaimFreeChest builds an OpenChestTask for chestId and starts
        /// OpenChestQueue with that single task. It then passes the task to the caller's callback,
        /// if one was given.
        /// </summary>
        public void ClaimFreeChest(string chestId, System.Action<OpenChestTask> callback)
        {
            base.ClaimFreeChest(() =>
            {
                var sharedLogic = container.Use<ISharedLogic>();
                var dataCenter = container.Use<IDataCenter>();
                var openChestTask = new OpenChestTask(sharedLogic);
                
                openChestTask.InitOpenChest(chestId);
                dataCenter.OpenChestQueue.Start(new List<OpenChestTask>
                    {
                        openChestTask
                    });
                
                // When the regular free-chest total count is exactly 2 and no tutorial is active,
                // a one-shot handler on the queue's Complete event registers local notifications.
                // The handler removes itself on its first call, and the field keeps the delegate
                // so that removal matches the added handler.
                if (sharedLogic.Data.self.freeChest.regular.totalCount == 2)
                {
                    if (dataCenter.Tutorial == null || !dataCenter.Tutorial.IsTutorActive)
                    {
                        _onOpenChestQueueComplete = _ =>
                        {
                            dataCenter.OpenChestQueue.Complete -= _onOpenChestQueueComplete;

                            LocalNotificationManager.Instance.RegisterForLocalNotification(false);
                        };

                        dataCenter.OpenChestQueue.Complete += _onOpenChestQueueComplete;
                    }
                }
                
                if (callback != null)
                {
                    callback.Invoke(openChestTask);
                }
            });
        }
        
        public SendBatchTask TickTournamentEnd(System.Action callback = null)
        {
            return ExecuteAndSendBatch(() =>
            {
                base.TickTournamentEnd(callback);
            });
        }
        
        /// <summary>
        /// Выполнить команду и сразу же отправить батч
        /// </summary>
        public SendBatchTask ExecuteAndSendBatch(System.Action command, bool single = false)
        {
            // With single set, anything already queued is sent first, so the batch returned below
            // holds only this command's work.
            if (single)
            {
                _processing.SendBatch();
            }
            
            // Auto-sending is held off while the command runs so its changes are not sent
            // part-way. The explicit SendBatch then sends them, and its task is returned.
            System.IDisposable autoSending =  _processing.DisableAutoSending("ExecuteAndSendBatch");
            
            try
            {
                command();
                return _processing.SendBatch();
            }
            finally
            {
                // Disposed after the send, and also if the command throws.
                autoSending.Dispose();
            }
        }

        /// <summary>
        /// Stores the container used by the ClaimFreeChest callback. OnContainerSet does nothing
        /// here.
        /// </summary>
        void IContainerDependent.SetContainer(IServiceContainer container)
        {
            this.container = container;
            ((IContainerDependent) this).OnContainerSet();
        }

        void IContainerDependent.OnContainerSet() {}

        void IContainerDependent.ShareContainer(IContainerDependent to)
        {
            to.SetContainer(container);
        }
    }
}
