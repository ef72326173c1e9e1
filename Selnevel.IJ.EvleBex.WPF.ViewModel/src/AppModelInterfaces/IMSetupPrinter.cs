using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// ターゲットプリンター情報
    /// </summary>
    public interface IMSetupPrinter
    {
        /// <summary>
        /// プリンターのデバイスID
        /// </summary>
        string DeviceID { get; }

        /// <summary>
        /// プリンターのシリアル番号
        /// </summary>
        string SerialNumberForView { get; }

        /// <summary>
        /// プリンターのMACアドレス
        /// </summary>
        string MacAddress { get; set; }

        /// <summary>
        /// プリンターのIPアドレス(v4)
        /// </summary>
        string IPv4Address { get; set; }

        /// <summary>
        /// プリンターのIPアドレス(v6)
        /// </summary>
        string IPv6Address { get; set; }

        /// <summary>
        /// このプリンターがCLS接続可能なプリンターかどうか
        /// </summary>
        bool IsDetectedAsClsPrinter { get; }

        /// <summary>
        /// CLSの成否判定結果
        /// </summary>
        bool? IsClsSuccess { get; set; }

        /// <summary>
        /// 有線LAN接続しているか
        /// </summary>
        bool IsWiredLanConnected { get; }

        /// <summary>
        /// インフラ接続しているか
        /// </summary>
        bool IsWifiInfraConnected { get; }

        /// <summary>
        /// ダイレクト接続しているか
        /// </summary>
        bool IsDirectConnected { get; }

        /// <summary>
        /// USB接続しているか
        /// </summary>
        bool IsUsbConnected { get; }

        /// <summary>
        /// プリンターの対応インタフェース情報の提供(優先)
        /// </summary>
        List<SupportIF> SupportIFPriorityList { get; set; }

        /// <summary>
        /// プリンターの対応ワイヤレスインタフェース情報の提供(優先)
        /// </summary>
        List<SupportWifiIF> SupportWifiPriorityList { get; set; }

        /// <summary>
        /// プリンターのダイレクト接続の利用可否
        /// </summary>
        bool IsDirectAvailable { get; }

        /// <summary>
        /// プリンターのダイレクト接続の優先是非
        /// </summary>
        bool IsDirectPriority { get; }

        /// <summary>
        /// プリンターが案内先.comなどで未サポートの場合
        /// </summary>
        bool IsUnsupported { get; }

        /// <summary>
        /// プリンターを返却する
        /// </summary>
        /// <returns></returns>
        object ClsPrinter { get; }

        /// <summary>
        /// プリンターを返却する
        /// </summary>
        /// <returns></returns>
        object WifiInfraPrinter { get; }

        /// <summary>
        /// プリンターを返却する
        /// </summary>
        /// <returns></returns>
        object WiredInfraPrinter { get; }

        /// <summary>
        /// プリンターを返却する
        /// </summary>
        /// <returns></returns>
        object DirectPrinter { get; }

        /// <summary>
        /// プリンターを返却する
        /// </summary>
        /// <returns></returns>
        object UsbPrinter { get; }

        /// <summary>
        /// モデル層から渡されたPrinterが自身のプロパティと同じかを判定する
        /// </summary>
        bool IsSamePrinter(IMSetupPrinter evlebexPrinter);

        /// <summary>
        /// プリンターのデータ更新
        /// </summary>
        bool Update(object printer);

    }
}
