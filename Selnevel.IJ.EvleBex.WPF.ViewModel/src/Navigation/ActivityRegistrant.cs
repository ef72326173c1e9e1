/*
 * Records one wizard page visit per instance in the shared ActivityHistory, along with that
 * visit's state values, command runs and process results. RegisterViewActivity must be called
 * first. It stops the previous entry's timer, then either restores the state of the page being
 * returned to or links back past skippable pages. The other methods update only this instance's
 * entry, and VerifyRegistration makes them do nothing once a newer visit is the last entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Common.ViewModel.Activity
{
    internal class ActivityRegistrant : ContextBoundObject
    {
        /// <summary>
        /// Set once by RegisterViewActivity and never cleared here, so an instance stands for
        /// exactly one page visit.
        /// </summary>
        private ViewActivity currentViewActivity;

        internal void RegisterViewActivity(string viewModelName, bool isSkipOnBack)
        {
            if (currentViewActivity != null)
            {
                LoggerFactory.GetLogger()?.TraceLog("{0} is already registered", viewModelName);
                throw new InvalidOperationException();
            }

            ViewActivity previousActivity = ActivityHistory.ListAllAsReadOnly().LastOrDefault();
            // Fixes the previous entry's display time now that the page replacing it is being
            // registered.
            previousActivity?.Navigated();
            // If the previous page's last listed command is Back, this visit returns to an earlier
            // page and is recorded as OnBack.
            if (previousActivity?.ExecutedCommandList?.LastOrDefault()?.CommandType == ViewCommandType.Back)
            {
                // The returned-to entry is the one the previous page's IDtoBack points at, and it
                // is null if no entry has that ID. Taking over its IDtoBack keeps repeated Back
                // steps on one chain: with A, B, C where C backs to B and B to A, going back from
                // C yields a new B entry whose IDtoBack is A's ID.
                ViewActivity skipActivity =
                    ActivityHistory.ListAllAsReadOnly().FirstOrDefault(p => p.ID == previousActivity.IDtoBack);
                string nextIDtoBack = skipActivity?.IDtoBack;

                if (skipActivity?.ViewStateList == null)
                {
                    currentViewActivity = new ViewActivity(viewModelName, isSkipOnBack, NavigateState.OnBack, new List<ViewState>(), nextIDtoBack);
                }
                else
                {
                    // Get Last state from OnNext
                    List<ViewState> stateList = new List<ViewState>(skipActivity.ViewStateList);
                    // The list is copied but holds the same ViewState objects, so updating an
                    // existing name also changes the value seen through the older entry.
                    currentViewActivity = new ViewActivity(viewModelName, isSkipOnBack, NavigateState.OnBack, stateList, nextIDtoBack);
                }
            }
            else
            {
                // On a forward step, skip-on-back entries are passed along their IDtoBack links.
                // For example, with A normal and B skippable backing to A, registering C after B
                // gives C a back target of A. A broken link ends the walk with null, leaving no
                // back target.
                while(previousActivity != null && previousActivity.IsSkipOnBack)
                {
                    previousActivity = ActivityHistory.ListAllAsReadOnly()?.FirstOrDefault(p => p.ID == previousActivity?.IDtoBack);
                }

                string IDtoBack = previousActivity?.ID;
                currentViewActivity = new ViewActivity(viewModelName, isSkipOnBack, NavigateState.OnNext, IDtoBack);
            }
            ActivityHistory.Add(currentViewActivity);
        }

        /// <summary>
        /// A stored value wins over initialValue, which is how OnBack state is restored; an unknown
        /// name is stored with initialValue first. When verification fails, initialValue is
        /// returned and nothing is stored.
        /// </summary>
        internal object GetOrInitializeState(string viewModelName, string propertyName, object initialValue)
        {
            if (!VerifyRegistration(viewModelName))
            {
                return initialValue;
            }

            List<ViewState> viewStateList = currentViewActivity?.ViewStateList;
            ViewState find = viewStateList?.Find(p => p.StateName == propertyName);
            if (find == null)
            {
                viewStateList?.Add(new ViewState(propertyName, initialValue));
                return initialValue;
            }

            return find.StateValue;
        }

        /// <summary>
        /// A repeated processName replaces the earlier result; nothing happens when verification
        /// fails.
        /// </summary>
        internal void RegisterProcessResult(string viewModelName, string processName, object processResult)
        {
            if (!VerifyRegistration(viewModelName))
            {
                return;
            }

            List<ViewProcess> executedProcessList = currentViewActivity?.ExecutedProcessList;
            ViewProcess find = executedProcessList?.Find(p => p.ProcessName == processName);
            if (find == null)
            {
                executedProcessList?.Add(new ViewProcess(processName, processResult));
            }
            else
            {
                find.ProcessResult = processResult;
            }
        }

        /// <summary>
        /// Same replace-by-name rule as RegisterProcessResult, keyed by state name.
        /// </summary>
        internal void RegisterState(string viewModelName, string propertyName, object value)
        {
            if (!VerifyRegistration(viewModelName))
            {
                return;
            }

            List<ViewState> viewStateList = currentViewActivity?.ViewStateList;
            ViewState find = viewStateList?.Find(p => p.StateName == propertyName);
            if (find == null)
            {
                viewStateList?.Add(new ViewState(propertyName, value));
            }
            else
            {
                find.StateValue = value;
            }
        }

        /// <summary>
        /// Keeps one entry per command name in order of first use, and repeats only raise
        /// ExecuteCount. The list's last item is therefore the newest distinct command, which is
        /// what RegisterViewActivity checks for Back.
        /// </summary>
        internal void RegisterCommand(string viewModelName, string commandName, ViewCommandType commandType)
        {
            if (!VerifyRegistration(viewModelName))
            {
                return;
            }

            List<ViewCommand> executedCommandList = currentViewActivity?.ExecutedCommandList;
            ViewCommand find = executedCommandList?.Find(p => p.CommandName == commandName);
            if (find == null)
            {
                executedCommandList?.Add(new ViewCommand(commandName, commandType));
            }
            else
            {
                find.CountUp();
            }
        }

        /// <summary>
        /// True only when this instance has registered and its entry is still last in the history.
        /// Each failure logs whether the entry was never added or was superseded, then the local
        /// catch turns it into false so callers skip their update.
        /// </summary>
        private bool VerifyRegistration(string viewModelName)
        {
            try
            {
                if (currentViewActivity == null)
                {
                    LoggerFactory.GetLogger()?.TraceLog(
                        string.Format(CultureInfo.CurrentCulture, "currentViewActivity is null : {0}", viewModelName));
                    throw new InvalidOperationException();
                }

                if (ActivityHistory.LastOrDefault() == null)
                {
                    LoggerFactory.GetLogger()?.TraceLog("ActivityHistory.LastOrDefault() is null {0}", viewModelName);
                    throw new InvalidOperationException();
                }

                if (ActivityHistory.ListAllAsReadOnly().LastOrDefault().ID != currentViewActivity.ID)
                {
                    if (ActivityHistory.ListAllAsReadOnly().FirstOrDefault(va => va.ID == currentViewActivity.ID) == null)
                    {
                        LoggerFactory.GetLogger()?.TraceLog("Not Registered {0}", currentViewActivity.ID);
                    }
                    else
                    {
                        LoggerFactory.GetLogger()?.TraceLog("LastActivity ID is not {0}", currentViewActivity.ID);
                    }

                    throw new InvalidOperationException();
                }
            }
            catch (InvalidOperationException)
            {
                return false;
            }

            return true;
        }
    }
}
