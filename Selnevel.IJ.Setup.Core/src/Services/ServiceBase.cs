/*
 * Holds the DLL wrapper list shared by the services and terminates each wrapper that derives from
 * DllWrapperBase, at most once per service.
 */
namespace Selnevel.IJ.Setup.Core.Services
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.CoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// ServiceBase class
    /// </summary>
    public abstract class ServiceBase
    {
        /// <summary>
        /// Gets or sets a value indicating whether isTerminated
        /// </summary>
        private bool isTerminated;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceBase"/> class.
        /// </summary>
        /// <param name="dllWrapperList">dllWrapperList</param>
        public ServiceBase(IEnumerable<object> dllWrapperList)
        {
            this.DllWrapperList = dllWrapperList;
        }

        /// <summary>
        /// Gets or sets a value indicating whether DllWrapperList
        /// </summary>
        public IEnumerable<object> DllWrapperList { get; }

        /// <summary>
        /// For Terminate
        /// </summary>
        internal virtual void Terminate()
        {
            // isTerminated makes later calls do nothing, so a derived Terminate that calls this
            // after its own cleanup cannot end the wrappers twice. Entries that are not
            // DllWrapperBase are skipped by the as cast.
            if (!this.isTerminated)
            {
                foreach (object dllWrapper in this.DllWrapperList)
                {
                    (dllWrapper as DllWrapperBase)?.Terminate();
                }

                this.isTerminated = true;
            }
        }
    }
}
