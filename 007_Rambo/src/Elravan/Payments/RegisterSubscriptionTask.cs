/*
 * Registers a subscription purchase with the server, unless the query layer already reports its
 * order as registered, and reports the outcome through the Complete or Error callback. Start
 * either completes at once or sends the server command with the receipt, platform, currency and
 * price, then waits. A result with success set leads to completion, a result without it leads to
 * FailTask, and a command-level error leads to OnCommandError. Each finishing path calls Clear
 * before invoking its callback, and Stop calls Clear as well.
 */
using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using Rambo.SharedLogic;
using lanvetor.rambo.commonTypes;
using System;

namespace Elravan.Payments
{
    class RegisterSubscriptionTask : ICommonTask
    {
        private readonly ISharedLogic _logic;
        private readonly IDataProvider<IPurchaseData> _receiptProvider;
        private readonly string _currency;
        private readonly int _price;
        private readonly string _platform;

        /// <summary>
        /// Kept so the error handler can read the command's Result and so Clear can detach handlers
        /// from it; it stays null when Start completes early.
        /// </summary>
        private ServerCommandTask _commandTask;

        public RegisterSubscriptionTask(ISharedLogic logic, string platform, IDataProvider<IPurchaseData> receiptProvider, string currency, int price)
        {
            _logic = logic;
            _platform = platform;
            _receiptProvider = receiptProvider;
            _currency = currency;
            _price = price;
        }

        #region ITask implementation
        public Action<ICommonTask> Complete { get; set; }

        public Action<ICommonTask> Error { get; set; }

        public ServerError ErrorId { get; private set; }
        public string ErrorMessage { get; private set; }

        public void Start()
        {
            // An order that is already registered counts as success, and no server command is
            // issued for it.
            if (_logic.Queries.IsSubscriptionRegistered(_receiptProvider.Data.OrderId))
            {
                CompeleteTask();
                return;
            }

            _commandTask = _logic.ServerCommands.RegisterSubscription(_receiptProvider.Data.Receipt,
                _platform, _currency, _price,
                OnCommandComplete);
            // A command-level error goes to OnCommandError, while a returned result with success
            // false goes through OnCommandComplete to FailTask.
            _commandTask.ErrorUnique = OnCommandError;
        }

        private void OnCommandComplete(CheckRecieptResult result)
        {
            if (result.success)
            {
                CompeleteTask();
            }
            else
            {
                FailTask(result.message);
            }
        }

        private void CompeleteTask()
        {
            Clear();
            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void FailTask(string reason)
        {
            Tracer.LogWarning(string.Format("RegisterSubscriptionTask failed. Reason: {0}", reason), TagType.QA);
            // A rejected result carries only a message, so a fixed error id is assigned and the
            // message is kept as ErrorMessage.
            ErrorId = ServerError.ApplyParam1Failed;

            ErrorMessage = reason;
            Clear();

            if (Error != null)
            {
                Error(this);
            }
        }

        private void OnCommandError(IProcessingTask processingTask)
        {
            Tracer.LogWarning(string.Format("RegisterSubscriptionTask failed with error. ErrorId: {0},{2}Message: {1}",
                _commandTask != null && _commandTask.Result != null ? _commandTask.Result.Error.ToString() : "null",
                _commandTask != null && _commandTask.Result != null ? _commandTask.Result.Message : " null",
                Environment.NewLine), TagType.QA);

            // When the command or its Result is missing, ErrorId and ErrorMessage keep whatever
            // values they already had.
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
        #endregion

        private void Clear()
        {
            if (_commandTask != null)
            {
                _commandTask.Complete -= OnCommandError;
                _commandTask.Error -= OnCommandError;
            }
        }
    }
}
