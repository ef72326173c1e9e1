/*
 * Outcome values for a process, with Empty as the zero default.
 */
namespace Selnevel.IJ.Common.ViewModel.Properties
{
    public enum ViewProcessResult
    {
        Empty = 0,

        Success,

        Failed,

        Canceled,

        Maybe,

        TimeOut,

        SkipCurrentView,

        Stop,

        // Names the use cases, screens and navigators use for the same outcomes: a timed-out
        // search (the runner returns Canceled) is NotNeed / TO_NEXT_STEP to the navigators.
        Succeeded = Success,
        SUCCEEDED = Success,
        AllSucceed = Success,
        Completed = Success,
        CONTINUE = Success,
        AcceptContinue = Success,
        NoProblem = Success,
        Ok = Success,
        Normal = Success,
        CrossModelOK_Normal = Success,
        SucceededInView = Success,
        Fail = Failed,
        Failure = Failed,
        Error = Failed,
        ERROR = Failed,
        CrossModelNGInterrupt = Failed,
        FailedInView = Failed,
        // The driver install screens show their error popup for PopupAndRetry; the driver setup use
        // case reports a failed install or queue creation as Failure.
        PopupAndRetry = Failed,
        Cancelled = Canceled,
        BeCancelled = Canceled,
        NotNeed = Canceled,
        TO_NEXT_STEP = Canceled,
        NeedToDoFurtherProcess = Maybe,
        TimeoutError = TimeOut
    }
}
