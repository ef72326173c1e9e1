/*
 * Contracts of the IVEC transport libraries: cnmpu2 (network, HTTP to the printer) and cnmpu3
 * (USB port), and of the cnclxml IVEC reply parser.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    using System;
    using System.Collections.Generic;

    /// <summary>cnmpu2 のエラーコード</summary>
    public enum Cnmpu2Error
    {
        CNMPU2_ERR_SUCCESS = 0,
        CNMPU2_ERR_FATAL = 1,
        CNMPU2_ERR_INVALID_HANDLE = 2,
        CNMPU2_ERR_TIMEOUT = 3,
    }

    /// <summary>cnmpu2 のインターフェース種別</summary>
    public enum Cnmpu2IfType
    {
        CNMPU2_IFTYPE_HTTP,
    }

    /// <summary>cnmpu3 のエラーコード</summary>
    public enum Cnmpu3Error
    {
        CNMPU3_ERR_SUCCESS = 0,
        CNMPU3_ERR_FATAL = 1,
        CNMPU3_ERR_INVALID_HANDLE = 2,
        CNMPU3_ERR_TIMEOUT = 3,
    }

    /// <summary>
    /// cnmpu2 ラッパー (ネットワーク経由のIVEC通信)
    /// </summary>
    public interface ICnmpu2Wrapper
    {
        IntPtr Pu2Open();

        Cnmpu2Error Pu2SetIF(IntPtr handle, Cnmpu2IfType ifType);

        Cnmpu2Error Pu2SetIP(IntPtr handle, string ipAddress);

        Cnmpu2Error Pu2SetUrl(IntPtr handle, string url);

        Cnmpu2Error Pu2Write(IntPtr handle, string data);

        Cnmpu2Error Pu2Read(IntPtr handle, out string data, bool isSmartGS);

        Cnmpu2Error Pu2Close(IntPtr handle);
    }

    /// <summary>
    /// cnmpu3 ラッパー (USB経由のIVEC通信)
    /// </summary>
    public interface ICnmpu3Wrapper
    {
        IntPtr Pu3Open();

        Cnmpu3Error Pu3SetPrinterName(IntPtr handle, string printerName);

        Cnmpu3Error Pu3SetPortName(IntPtr handle, string portName);

        Cnmpu3Error Pu3SetUrl(IntPtr handle, string url);

        Cnmpu3Error Pu3Write(IntPtr handle, string data);

        Cnmpu3Error Pu3Read(IntPtr handle, out string data, bool isSmartGS);

        /// <summary>IEEE-1284 デバイスIDを取得する</summary>
        Cnmpu3Error Pu3GetDeviceID(IntPtr handle, out string deviceID);

        Cnmpu3Error Pu3Close(IntPtr handle);
    }

    /// <summary>
    /// cnclxml ラッパー (IVEC応答XMLからタグパスの値を取り出す)
    /// </summary>
    public interface ICnclxmlWrapper
    {
        /// <summary>
        /// xml (UTF-8) から path (UTF-8、例: cmd/ivec:contents/ivec:param_set servicetype="device"/vcn:pdr) に一致する要素の値を全て取り出す
        /// </summary>
        bool IvecXmlParse(byte[] xml, byte[] path, out List<byte[]> values);
    }

    /// <summary>
    /// SetupHelper ラッパー (管理者権限の補助プロセス)
    /// </summary>
    public interface ISetupHelperWrapper
    {
        bool RunAs();

        void Close();
    }
}
