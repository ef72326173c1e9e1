/*
 * Base for route navigators: subclasses choose the next view model name, while static members read
 * the latest history entry's commands, processes and states through ActivityHistory's clone
 * members and resolve the back target.
 */
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    public abstract class RouteNavigatorBase
    {
        public abstract string GetNextViewModelName();

        internal static IEnumerable<ViewCommand> LastCommandList => ActivityHistory.LastCommandListAsClone;

        internal static IEnumerable<ViewProcess> LastProcessList => ActivityHistory.LastProcessListAsClone;

        internal static IEnumerable<ViewState> LastStateList => ActivityHistory.LastStateListAsClone;

        public static ViewCommand LastCommand => ActivityHistory.LastCommandAsClone;

        public static ViewProcess LastProcess => ActivityHistory.LastProcessAsClone;

        internal static ViewState LastState => ActivityHistory.LastStateAsClone;

        /// <summary>
        /// Returns the view model name of the entry the latest one links back to, or null when
        /// there is no back target or no entry has that ID.
        /// </summary>
        internal static string GetBackViewModelName()
        {
            string backID = ActivityHistory.LastOrDefault()?.IDtoBack;
            if (backID == null)
            {
                return null;
            }

            return ActivityHistory.ListAllAsReadOnly()?.FirstOrDefault(p => p.ID == backID)?.ViewModelName;
        }
    }
}
