namespace Elravan.Common
{
    /// <summary>
    /// What a TaskQueue does after a task fails. The other names are the ones callers use for the
    /// same two behaviours.
    /// </summary>
    public enum TaskQueueMode
    {
        /// <summary>Reports the error and goes on with the next task.</summary>
        ContinueOnError,

        /// <summary>Reports the error and stops the queue; the waiting tasks stay queued.</summary>
        StopOnError,

        AllCompleteIfAnyError = ContinueOnError,
        NextOnComplete = ContinueOnError,
        OneByOne = ContinueOnError,
        ReturnToWaitAfterFinish = ContinueOnError,
        Sequential = ContinueOnError,
        TryCompleteAll = ContinueOnError,
        WithList = ContinueOnError,

        BreakOnError = StopOnError,
        FailAtFirstError = StopOnError
    }
}
