/*
 * Serializable record of one page visit: view model name, direction, skip-on-back flag, a new GUID
 * ID, the ID Back returns to, and lists of saved states, executed commands and process results.
 * The local time is taken at construction and becomes a display duration when Navigated is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.Common.ViewModel.Activity
{
    [Serializable]
    public sealed class ViewActivity
    {
        internal ViewActivity(string viewModelName, bool isSkipOnBack, NavigateState navigateState, string iDtoBack)
        {
            ViewModelName = viewModelName;
            IsSkipOnBack = isSkipOnBack;
            NavigateState = navigateState;
            ViewStateList = new List<ViewState>();
            ExecutedCommandList = new List<ViewCommand>();
            ExecutedProcessList = new List<ViewProcess>();
            ID = Guid.NewGuid().ToString();
            IDtoBack = iDtoBack;
            NavigateTime = DateTime.Now;
        }

        internal ViewActivity(string viewModelName, bool isSkipOnBack, NavigateState navigateState, List<ViewState> sourceViewStateList, string iDtoBack)
            : this(viewModelName, isSkipOnBack, navigateState, iDtoBack)
        {
            // Replaces the empty list the chained constructor made; the list passed in is used as
            // is, not copied.
            ViewStateList = sourceViewStateList;
        }

        public string ViewModelName { get; }

        public NavigateState NavigateState { get; }

        public List<ViewCommand> ExecutedCommandList { get; }

        public List<ViewProcess> ExecutedProcessList { get; }

        public List<ViewState> ViewStateList { get; }

        public bool IsSkipOnBack { get; }

        public string ID { get; }

        public string IDtoBack { get; }

        public DateTime NavigateTime { get; }

        public int DisplayTimeMilliSeconds { get; private set; }

        /// <summary>
        /// Integer division truncates, so 2999 ms gives 2.
        /// </summary>
        public int DisplayTimeSeconds => DisplayTimeMilliSeconds / 1000;

        internal void Navigated()
        {
            // Elapsed local time since construction, truncated to whole milliseconds.
            DisplayTimeMilliSeconds = (int)(DateTime.Now - NavigateTime).TotalMilliseconds;
        }

        public override string ToString()
        {
            return string.Format(
                "{0},{1},{2},{3}",
                ViewModelName,
                NavigateState,
                ExecutedCommandList.LastOrDefault(),
                ViewStateList.LastOrDefault());
        }
    }
}
