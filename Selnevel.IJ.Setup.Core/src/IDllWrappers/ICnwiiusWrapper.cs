namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    using System.Collections.Generic;

    /// <summary>接続中のUSBデバイス</summary>
    public interface ICnwiiusConnectDeviceInfo
    {
    }

    /// <summary>
    /// cnwiius ラッパー (USBデバイス一覧)
    /// </summary>
    public interface ICnwiiusWrapper
    {
        /// <summary>製造元が一致する接続中のUSBデバイスを取得する (0:成功)</summary>
        int QueryDeviceList(string deviceClass, string manufacturer, out List<ICnwiiusConnectDeviceInfo> devices);
    }
}
