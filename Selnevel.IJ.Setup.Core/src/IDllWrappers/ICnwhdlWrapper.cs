/*
 * Contract of the cnwhdl HTTP download library. The proxy credentials are empty when none are
 * known; a proxy that asks for credentials gives CNWHDL_ERROR_PROXY_AUTH. The progress callback
 * gets the number of bytes received since the previous call and returns false to stop the
 * download.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    using System;

    /// <summary>cnwhdl のエラーコード</summary>
    public enum CnwhdlError
    {
        CNWHDL_ERROR_SUCCESS = 0,
        CNWHDL_ERROR_FAILURE = 1,
        CNWHDL_ERROR_PROXY_AUTH = 2,
        CNWHDL_ERROR_CANCELED = 3,
    }

    /// <summary>
    /// cnwhdl ラッパー
    /// </summary>
    public interface ICnwhdlWrapper
    {
        /// <summary>ダウンロードするファイルのサイズを取得する</summary>
        CnwhdlError GetFileSize(string url, string userAgent, string proxyIdentification, string proxyPassword, out ulong fileSize);

        /// <summary>ファイルをダウンロードして filePath に保存する</summary>
        CnwhdlError DownloadFile(string url, string filePath, string userAgent, string proxyIdentification, string proxyPassword, Func<ulong, bool> progressCallback);
    }
}
