/*
 * Runs an action, or a function returning its result, on the UI thread.
 */
using System;

namespace Selnevel.IJ.Common.ViewModel.ViewInterfaces
{
    public interface IUIThreadHandler
    {
        void RunOnUIThread(Action action);

        T RunOnUIThread<T>(Func<T> func);
    }
}
