using System;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.CoreHandlers
{
    /// <summary>
    /// Supplies fixed app-specific values to the core online process, which receives this handler
    /// through Initialize in EvleBexOnlineProcessUseCase.
    /// </summary>
    public class EvleBexGetApplicationUniqueInfoHandler : IGetApplicationUniqueInfoHandler
    {
        #region IGetApplicationUniqueInfoHandler Members

        /// <summary>
        /// Get Application Proxy Name.
        /// </summary>
        /// <returns>String Application Proxy Name</returns>
        public string GetApplicationProxyName()
        {
            return AppModelConstants.PROXY_NAME;
        }

        /// <summary>
        /// Get Application User Agent.
        /// </summary>
        /// <returns>String Application User Agent.</returns>
        public string GetApplicationUserAgent()
        {
            return AppModelConstants.USER_AGENT;
        }

        /// <summary>
        /// Get Proxy Dialog Messages.
        /// </summary>
        /// <param name="title">String Proxy Dialog Title.</param>
        /// <param name="description">String Proxy Dialog Description.</param>
        public void GetProxyDialogMessages(out string title, out string description)
        {
            // Texts come from AppModelResources, so they follow the resource culture.
            title = AppModelResources.ProxyTitle;
            description = AppModelResources.ProxyDescription;
        }

        /// <summary>
        /// Get windows handle.
        /// </summary>
        /// <returns>GetWindowHandle</returns>
        public IntPtr GetWindowHandle()
        {
            // Returns whatever handle AppModelSettings holds at call time.
            return AppModelSettings.ApplicationWindowHandle;
        }

        #endregion
    }
}
