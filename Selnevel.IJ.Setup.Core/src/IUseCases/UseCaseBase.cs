/*
 * Holds the services a use case needs and shuts them all down once. Lookup by type returns the
 * first matching service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Setup.Core.Services;


namespace Selnevel.IJ.Setup.Core.IUseCases
{
    /// <summary>
    /// Defines operation related to controling services.
    /// </summary>
    public abstract class UseCaseBase : ContextBoundObject
    {
        #region Fields

        /// <summary>
        /// Makes Terminate idempotent; it is set only after every service has been terminated.
        /// </summary>
        private bool isTerminated;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UseCaseBase class.
        /// </summary>
        /// <param name="serviceList">The service list, which is required by the UseCase.</param>
        protected UseCaseBase(IEnumerable<Object> serviceList)
        {
            ServiceList = serviceList;
        }


        #endregion Constructors

        #region Properties

        /// <summary>
        /// The service list that comes from the constructor.
        /// </summary>
        protected IEnumerable<Object> ServiceList
        {
            get;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The function frees all allocated memory by UseCase and all Services(called Terminate function).
        /// </summary>
        public virtual void Terminate()
        {
            if (isTerminated)
            {
                return;
            }

            // Expects every item to be a ServiceBase, since the cast result is called directly.
            foreach (var service in this.ServiceList)
            {
                (service as ServiceBase).Terminate();
            }

            // If a service throws, the flag stays false and a later call terminates every service
            // again.
            isTerminated = true;
        }

        #endregion Methods

        public Object ExtractService(Type type)
        {
            // Matches the runtime type, so a base class or interface also matches; null when
            // nothing fits.
            return ServiceList.FirstOrDefault(s => type.IsAssignableFrom(s.GetType()));
        }
    }
}
