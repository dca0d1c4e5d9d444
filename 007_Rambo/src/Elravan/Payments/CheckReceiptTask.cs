/*
 * Sends the stored purchase receipt to the server for registration and turns the reply into the
 * completion or failure of a queue task. Start reads the receipt from the purchase data provider
 * and issues RegisterIap with the platform string. The server reply arrives in OnRecieptChecked,
 * and command-level failures arrive in OnServerCommandError. On success with a purchase id, the id
 * and the matching entry from the player's pending payments are written to the state data receiver
 * before Complete fires. Every other outcome sets ErrorId and ErrorMessage and fires Error.
 */
using System;
using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using Rambo.SharedLogic;
using lanvetor.rambo.commonTypes;

namespace Elravan.Payments
{
    public class CheckReceiptTask : ICommonTask
    {
        private readonly ISharedLogic _logic;
        private readonly IDataProvider<IPurchaseData> _purchaseDataProvider;
        private readonly IDataReceiver<StatePaymentData> _stateDataReceiver;
        private readonly string _platform;

        /// <summary>
        /// Set by Start; the error handler and Clear both check it for null before touching it.
        /// </summary>
        private ServerCommandTask _commandTask;

        public CheckReceiptTask(ISharedLogic logic, string platform, 
            IDataProvider<IPurchaseData> purchaseDataProvider, IDataReceiver<StatePaymentData> stateDataReceiver)
        {
            _logic = logic;
            _platform = platform;
            _purchaseDataProvider = purchaseDataProvider;
            _stateDataReceiver = stateDataReceiver;
        }

        public Action<ICommonTask> Complete { get; set; }
        public Action<ICommonTask> Error { get; set; }

        public ServerError ErrorId { get; private set; }

        public string ErrorMessage { get; private set;  }

        public void Start()
        {
            _commandTask = _logic.ServerCommands.RegisterIap(
                _purchaseDataProvider.Data.Receipt, _platform, OnRecieptChecked);
            _commandTask.ErrorUnique = OnServerCommandError;
        }

        private void OnRecieptChecked(CheckRecieptResult result)
        {
            if (result.success)
            {
                // A successful reply without a purchase id counts as a failure, because the id is
                // the key into the pending payments.
                if (result.purchaseId != null)
                {
                    CompeleteTask(result.purchaseId.Value);
                }
                else
                {
                    FailTask("no purchase id");
                }
            }
            else
            {
                FailTask(result.message);
            }
        }

        private void CompeleteTask(int purchaseId)
        {
            // Writing state data here marks the payment as registered for the Payment that shares
            // this storage with the task.
            _stateDataReceiver.Data = new StatePaymentData(
                purchaseId, _logic.Data.self.pendingPayments[purchaseId]);
            Clear();
            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void FailTask(string reason)
        {
            Tracer.LogWarning(string.Format("CheckReceiptTask failed. Reason: {0}", reason), TagType.PAYMENT);
            // Every reply-level failure, including a missing id, is reported as an invalid
            // receipt, whatever message the server sent.
            ErrorId = ServerError.InvalidIapReceipt;
            ErrorMessage = reason;
            Clear();
            if (Error != null)
            {
                Error(this);
            }
        }

        private void OnServerCommandError(IProcessingTask processingTask)
        {
            Tracer.LogWarning(
                string.Format("CheckReceiptTask failed with error. ErrorId: {0},{2}Message: {1}.{2}Retrying.",
                (_commandTask != null && _commandTask.Result != null) ? _commandTask.Result.Error.ToString() : "null", 
                (_commandTask != null && _commandTask.Result != null) ? _commandTask.Result.Message : " null",
                Environment.NewLine),
                TagType.PAYMENT);

            // Without a command result, ErrorId and ErrorMessage keep whatever values they had
            // before.
            if (_commandTask != null && _commandTask.Result != null)
            {
                ErrorId = _commandTask.Result.Error;
                ErrorMessage = _commandTask.Result.Message;
            }
            
            Clear();

            if (Error != null)
            {
                Error(this);
            }
        }

        public void Stop()
        {
            Clear();
        }

        private void Clear()
        {
            if (_commandTask != null)
            {
                _commandTask.Complete -= OnServerCommandError;
                _commandTask.Error -= OnServerCommandError;
            }
        }
    }
}
