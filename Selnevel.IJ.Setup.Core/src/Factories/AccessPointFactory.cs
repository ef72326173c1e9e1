/*
 * Builds access points from an OS scan (cnwidif) or from the list a printer found (cnwidss). The
 * band follows the channel: channels 1 to 14 are 2.4 GHz, higher ones 5 GHz. A printer reports
 * authentication as a CNWDLG code, which is mapped to the same ApPassAuthentication value that
 * CablelessSetupService maps back when it sends the settings.
 */
namespace Selnevel.IJ.Setup.Core.Factories
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.CoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// アクセスポイントファクトリー
    /// </summary>
    public static class AccessPointFactory
    {
        /// <summary>
        /// CNWDLG の認証方式 → ApPassAuthentication
        /// </summary>
        private static readonly Dictionary<int, ApPassAuthentication> PrinterAuthentication = new Dictionary<int, ApPassAuthentication>
        {
            { 3, ApPassAuthentication.None },
            { 11, ApPassAuthentication.WpaWpa2mixPsk },
            { 15, ApPassAuthentication.Wpa3Sae },
            { 17, ApPassAuthentication.Wpa2Wpa3mixPsk },
        };

        /// <summary>
        /// OSのスキャン結果からAPを作成する (apInfo が null ならnull)
        /// </summary>
        public static IAccessPoint CreateAccessPoint(ICnwidifApInfo apInfo, ICnwidssSetupProfileInfo profile, INic nic)
        {
            if (apInfo == null)
            {
                return null;
            }

            return new AccessPoint
            {
                Ssid = apInfo.SsidStr,
                MacAddress = apInfo.BssidStr,
                Authentication = apInfo.Authentication,
                Encryption = apInfo.Encryption,
                Channel = apInfo.Channel,
                Frequency = ToFrequency(apInfo.Channel),
                SignalLevel = apInfo.SignalLevel,
                Profile = profile,
                IsConnected = nic?.ConnectSsid == apInfo.SsidStr,
            };
        }

        /// <summary>
        /// プリンタが検出したAPを作成する (profile: PCに保存された同じSSIDのプロファイル)
        /// </summary>
        public static IAccessPoint CreateAccessPoint(ICnwidssSetupApSearchResultInfo apSearchResultInfo, ICnwidssSetupProfileInfo profile)
        {
            if (apSearchResultInfo == null)
            {
                return null;
            }

            PrinterAuthentication.TryGetValue(apSearchResultInfo.Dot11Authentication, out var authentication);
            return new AccessPoint
            {
                Ssid = apSearchResultInfo.Dot11Ssid,
                MacAddress = apSearchResultInfo.Dot11BssidStr,
                Authentication = authentication,
                Encryption = apSearchResultInfo.Dot11Encryption,
                Channel = apSearchResultInfo.Dot11Channel,
                Frequency = ToFrequency(apSearchResultInfo.Dot11Channel),
                SignalLevel = apSearchResultInfo.Dot11SignalLevel,
                Profile = profile,
            };
        }

        private static WifiFrequencyBand? ToFrequency(uint channel)
        {
            if (channel == 0)
            {
                return null;
            }

            return channel <= 14 ? WifiFrequencyBand._24GHz : WifiFrequencyBand._5GHz;
        }
    }
}
