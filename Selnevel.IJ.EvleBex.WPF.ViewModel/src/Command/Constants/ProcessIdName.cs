/*
 * Names under which ViewModelBase records the results of its processes.
 */
namespace Selnevel.IJ.Common.ViewModel.Command.Constants
{
    public static class ProcessIdName
    {
        public const string StartupProcess = "StartupProcess";

        public const string PreNextProcess = "PreNextProcess";

        public const string PreAutoNavigateProcess = "PreAutoNavigateProcess";
    }
}
