/*
 * Applies the standard dispose pattern to user controls, and subclasses supply the two release
 * steps. An explicit Dispose runs both steps and suppresses finalization. The finalizer runs only
 * the unmanaged step. A lock and a flag make each step run at most once across repeated or
 * concurrent calls.
 */
using System;
using System.Windows.Controls;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// DisposableViewBase
    /// </summary>
    public abstract class DisposableViewBase : UserControl, IDisposable
    {
        /// <summary>
        /// locked object
        /// </summary>
        private readonly object syncObject = new object();

        /// <summary>
        /// to indicate whether to destroy or not.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// DisposableViewBase constructor
        /// </summary>
        protected DisposableViewBase()
        {
        }

        /// <summary>
        /// destructor
        /// </summary>
        ~DisposableViewBase()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// dispose object
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release managed resource
        /// </summary>
        protected abstract void DisposeManagedResources();

        /// <summary>
        /// Release unmanaged resource
        /// </summary>
        protected abstract void DisposeUnmanagedResources();

        /// <summary>
        /// dispose process
        /// </summary>
        /// <param name="disposing">whether disposing is true or not.</param>
        protected virtual void Dispose(bool disposing)
        {
            lock (this.syncObject)
            {
                if (!this.disposed)
                {
                    // Managed release is skipped when called from the finalizer, because other
                    // managed objects may already have been finalized by then.
                    if (disposing)
                    {
                        this.DisposeManagedResources();
                    }

                    this.DisposeUnmanagedResources();

                    // The flag is set only after both steps return, so if a step throws, a later
                    // call will run the steps again.
                    this.disposed = true;
                }
            }
        }
    }
}
