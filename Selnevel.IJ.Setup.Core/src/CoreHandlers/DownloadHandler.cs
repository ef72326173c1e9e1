/*
 * Downloads one file over HTTP through the cnwhdl wrapper, with the user agent of the application
 * and the proxy credentials given. It first asks for the file size and publishes it as
 * DlTotalFileSize (null when the size cannot be had), then publishes every received chunk as
 * NewlyDownloadedSize. SetPropertyChanged subscribes to the caller's change notifications: when the
 * caller reports IsCanceling as true, the running download is stopped at the next chunk.
 */
namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    using System.ComponentModel;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// ダウンロードハンドラ
    /// </summary>
    public class DownloadHandler : IDownloadHandler, INotifyPropertyChanged
    {
        private readonly ICnwhdlWrapper cnwhdlWrapper;
        private readonly IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler;
        private ulong newlyDownloadedSize;
        private ulong? dlTotalFileSize;
        private volatile bool isCancelRequested;

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadHandler"/> class.
        /// </summary>
        public DownloadHandler(ICnwhdlWrapper cnwhdlWrapper, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler)
        {
            this.cnwhdlWrapper = cnwhdlWrapper;
            this.getApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <inheritdoc/>
        public ulong NewlyDownloadedSize
        {
            get => this.newlyDownloadedSize;
            private set
            {
                // Raised for every chunk, also when two chunks have the same size.
                this.newlyDownloadedSize = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.NewlyDownloadedSize)));
            }
        }

        /// <inheritdoc/>
        public ulong? DlTotalFileSize
        {
            get => this.dlTotalFileSize;
            private set
            {
                this.dlTotalFileSize = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.DlTotalFileSize)));
            }
        }

        /// <inheritdoc/>
        public DownloadResult ExecuteDownload(string url, string path, IProxyInfo proxyInfo)
        {
            if (this.cnwhdlWrapper == null || string.IsNullOrEmpty(url) || string.IsNullOrEmpty(path))
            {
                return DownloadResult.Failure;
            }

            var userAgent = this.getApplicationUniqueInfoHandler?.GetApplicationUserAgent() ?? string.Empty;
            var proxyID = proxyInfo?.Identification ?? string.Empty;
            var proxyPassword = proxyInfo?.Password ?? string.Empty;

            var sizeError = this.cnwhdlWrapper.GetFileSize(url, userAgent, proxyID, proxyPassword, out var fileSize);
            this.DlTotalFileSize = sizeError == CnwhdlError.CNWHDL_ERROR_SUCCESS ? fileSize : (ulong?)null;
            if (sizeError == CnwhdlError.CNWHDL_ERROR_PROXY_AUTH)
            {
                return DownloadResult.ProxyAuthenticationRequired;
            }

            var error = this.cnwhdlWrapper.DownloadFile(url, path, userAgent, proxyID, proxyPassword, received =>
            {
                this.NewlyDownloadedSize = received;
                return !this.isCancelRequested;
            });

            CrossModelHandler.TraceLog("ExecuteDownload " + url + " : " + error);
            switch (error)
            {
                case CnwhdlError.CNWHDL_ERROR_SUCCESS:
                    return DownloadResult.Success;
                case CnwhdlError.CNWHDL_ERROR_PROXY_AUTH:
                    return DownloadResult.ProxyAuthenticationRequired;
                case CnwhdlError.CNWHDL_ERROR_CANCELED:
                    return DownloadResult.Canceled;
                default:
                    return DownloadResult.Failure;
            }
        }

        /// <inheritdoc/>
        public void SetPropertyChanged(ref PropertyChangedEventHandler propertyChanged)
        {
            propertyChanged += this.Caller_PropertyChanged;
        }

        /// <inheritdoc/>
        public void RemovePropertyChanged(ref PropertyChangedEventHandler propertyChanged)
        {
            propertyChanged -= this.Caller_PropertyChanged;
        }

        private void Caller_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsCanceling")
            {
                return;
            }

            this.isCancelRequested = (sender as ILatestProcessService)?.IsCanceling
                ?? (sender as IApplicationDLProcessService)?.IsCanceling
                ?? false;
        }
    }
}
