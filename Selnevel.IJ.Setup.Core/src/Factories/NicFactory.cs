/*
 * Builds a Nic from interface info. For a wireless interface the connection state and SSID come
 * from that info and the isConnected argument is ignored; for a wired one isConnected alone
 * decides IsConnected.
 */
namespace Selnevel.IJ.Setup.Core.Factories
{
    using Selnevel.IJ.Setup.Core.CoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// NICファクトリー
    /// </summary>
    public static class NicFactory
    {
        /// <summary>
        /// NICを作成する。無線LANの接続状態はインターフェース情報から、有線は isConnected から決める。
        /// </summary>
        /// <returns>ifInfo が null ならnull</returns>
        public static INic CreateNic(ICnwidifIfInfo ifInfo, bool isConnected)
        {
            if (ifInfo == null)
            {
                return null;
            }

            // Example: a wired interface with isConnected true gets IsConnected true,
            // IsConnectedWlan false and ConnectSsid null; a wireless one that is not connected
            // gets IsConnected false and ConnectSsid null.
            return new Nic
            {
                NicIndex = ifInfo.IfIndex,
                NicType = ifInfo.IsWlan ? NicType.Wifi : NicType.Wired,
                IsEnabled = ifInfo.IsEnabled,
                IsConnected = ifInfo.IsWlan ? ifInfo.IsWlanConnected : isConnected,
                IsConnectedWlan = ifInfo.IsWlan && ifInfo.IsWlanConnected,
                ConnectSsid = ifInfo.IsWlan && ifInfo.IsWlanConnected ? ifInfo.ConnectSsid : null,
            };
        }
    }
}
