/*
 * Copies the native library's marshaled setup structures into managed objects that the rest of the
 * setup code reaches through Core interfaces. Each class takes one CnwidssMethod tag struct in its
 * constructor and copies its fields across. SSID bytes become strings through
 * GeneralPurposeOperator, and the profile's key bytes become text whose form depends on the
 * passphrase flag. The classes share no state and need no call order beyond construction, and
 * every property keeps a public setter. CnwidssWrapper, at the end, implements ICnwidssWrapper over
 * the CnwidssMethod functions and hands these copies to the core services.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;


namespace Selnevel.IJ.Setup.Net.Cnwidss
{
    /// <summary/>
    [Serializable]
    internal class CnwidssSetupProfileInfo : ICnwidssSetupProfileInfo
    {
        /// <summary/>
        public CnwidssSetupProfileInfo(CnwidssMethod.TagSetupProfileInfo iInfo)
        {
            // Plain fields are copied first because the key conversion below reads IsPassPhrase
            // and Dot11KeySize from these properties, not from iInfo.
            HostNicIndex = iInfo.HostNicIndex;
			ProfileName = iInfo.ProfileName;
			// The SSID arrives as bytes and is kept as the UTF-8 helper's text, while ProfileName
			// and Dot11EncryptKey are taken over as strings unchanged.
			Dot11Ssid = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11Ssid);
            Dot11Authentication = iInfo.Dot11Authentication;
			Dot11Encryption = iInfo.Dot11Encryption;
			Dot11EncryptKey = iInfo.Dot11EncryptKey;
			IsPassPhrase = iInfo.IsPassPhrase;
			Dot11KeySize = iInfo.Dot11KeySize;
			Dot11WepKeyPid = iInfo.Dot11WepKeyPid;

			// A passphrase key is kept as text; any other key is kept as upper-case hex of its
			// first Dot11KeySize bytes.
			if (IsPassPhrase)
			{
				// ASCII decodes every byte of the array, so the string has one character per byte,
				// and bytes above 0x7F become '?'.
				Dot11Key = System.Text.Encoding.ASCII.GetString(iInfo.Dot11Key);
			}
			else
			{
			    try
			    {
					// For bytes 1A 2B 3C 00, BitConverter gives "1A-2B-3C-00"; removing the dashes
					// gives "1A2B3C00", and with Dot11KeySize 3 the first 6 characters, "1A2B3C",
					// are kept.
					Dot11Key = BitConverter.ToString(iInfo.Dot11Key).Replace("-", string.Empty).Substring(0, Dot11KeySize * 2);
			    }
			    catch
			    {
					// A null array, a negative size, or a size larger than the array throws and
					// lands here, so Dot11Key stays null while the constructor still finishes;
					// only the SSID and size are logged, never the key bytes.
					CrossModelHandler.TraceLog("CnwidssSetupProfileInfo Create Error");
					CrossModelHandler.TraceLog("Dot11Ssid:" + Dot11Ssid + " Dot11KeySize:" + Dot11KeySize.ToString(CultureInfo.InvariantCulture));
			    }
			}
		}

        /// <summary/>
        public int HostNicIndex 
		{ get; set; }

        /// <summary/>
        public string ProfileName 
		{ get; set; }

        /// <summary/>
        public string Dot11Ssid 
		{ get; set; }

        /// <summary/>
        public int Dot11Authentication 
		{ get; set; }

        /// <summary/>
        public int Dot11Encryption 
		{ get; set; }
        
		/// <summary/>
        public string Dot11Key 
		{ get;	set; }
        
		/// <summary/>
        public string Dot11EncryptKey 
		{ get; set; }

        /// <summary/>
        public bool IsPassPhrase 
		{ get; set; }

        /// <summary/>
        public int Dot11KeySize 
		{ get; set; }

        /// <summary/>
        public int Dot11WepKeyPid 
		{ get; set; }
    }

    /// <summary/>
    internal class CnwidssSetupDot11SupportInfo : ICnwidssSetupDot11SupportInfo
    {
        /// <summary/>
        public CnwidssSetupDot11SupportInfo(CnwidssMethod.TagSetupDot11SupportInfo iInfo)
        {
            // The arrays are assigned by reference, so this object and the source struct share the
            // same array instances.
            Dot11SupportInfoValidOctet = iInfo.Dot11SupportInfoValidOctet;
            Dot11SupportInfoData = iInfo.Dot11SupportInfoData;
        }

        /// <summary/>
        public byte[] Dot11SupportInfoValidOctet
        { get; set; }

        /// <summary/>
        public byte[] Dot11SupportInfoData
        { get; set; }
    }

    /// <summary/>
    internal class CnwidssSetupInfraReservedSsidInfo : ICnwidssSetupInfraReservedSsidInfo
    {
        /// <summary/>
        public CnwidssSetupInfraReservedSsidInfo(CnwidssMethod.TagSetupInfraReservedSsidInfo iInfo)
        {
            // The reserved SSID gets the same UTF-8 conversion as the profile SSID, and the
            // authentication value stays the library's raw integer.
            Dot11InfraReservedSsid = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11InfraReservedSsid);
            Dot11InfraReservedAuthentication = iInfo.Dot11InfraReservedAuthentication;
        }

        /// <summary/>
        public string Dot11InfraReservedSsid
        { get; set; }

        /// <summary/>
        public int Dot11InfraReservedAuthentication
        { get; set; }
    }

    /// <summary/>
    internal class CnwidssSetupInfraModeWithReservedInfo : ICnwidssSetupInfraModeWithReservedInfo, ICnwidssSetupInfraCommonInfo
    {
        /// <summary/>
        public CnwidssSetupInfraModeWithReservedInfo(CnwidssMethod.TagSetupInfraModeWithReservedInfo iInfo)
        {
            // The struct's reserved passkey fields fill properties named without "Reserved"; every
            // other field copies across under its matching name.
            Dot11InfraWpaPasskey = iInfo.Dot11InfraReservedWpaPasskey;
            Dot11InfraWpaPasskey255 = iInfo.Dot11InfraReservedWpaPasskey255;
            DhcpState = iInfo.DhcpState;
            Ipv4ManualAddressStr = iInfo.Ipv4ManualAddressStr;
            Ipv4ManualNetMaskAddressStr = iInfo.Ipv4ManualNetMaskAddressStr;
            Ipv4ManualRouterAddressStr = iInfo.Ipv4ManualRouterAddressStr;
            Ipv6State = iInfo.Ipv6State;
            Ipv6Dhcp6State = iInfo.Ipv6Dhcp6State;
            Ipv6StatelessState = iInfo.Ipv6StatelessState;
            Ipv6ManualState = iInfo.Ipv6ManualState;
            Ipv6ManualAddress = iInfo.Ipv6ManualAddress;
            Ipv6ManualPrefixlen = iInfo.Ipv6ManualPrefixlen;
            Ipv6ManualRouterAddress = iInfo.Ipv6ManualRouterAddress;
            Ipv6ManualRouterPrefixlen = iInfo.Ipv6ManualRouterPrefixlen;
            Dot11Mode = iInfo.Dot11Mode;
        }

        /// <summary/>
        public string Dot11InfraWpaPasskey
        { get; set; }

        /// <summary/>
        public string Dot11InfraWpaPasskey255
        { get; set; }

        /// <summary/>
        public int DhcpState
        { get; set; }

        /// <summary/>
        public string Ipv4ManualAddressStr
        { get; set; }

        /// <summary/>
        public string Ipv4ManualNetMaskAddressStr
        { get; set; }

        /// <summary/>
        public string Ipv4ManualRouterAddressStr
        { get; set; }

        /// <summary/>
        public int Ipv6State
        { get; set; }

        /// <summary/>
        public int Ipv6Dhcp6State
        { get; set; }

        /// <summary/>
        public int Ipv6StatelessState
        { get; set; }

        /// <summary/>
        public int Ipv6ManualState
        { get; set; }

        /// <summary/>
        public string Ipv6ManualAddress
        { get; set; }

        /// <summary/>
        public int Ipv6ManualPrefixlen
        { get; set; }

        /// <summary/>
        public string Ipv6ManualRouterAddress
        { get; set; }

        /// <summary/>
        public int Ipv6ManualRouterPrefixlen
        { get; set; }

        /// <summary/>
        public int Dot11Mode
        { get; set; }
    }

    /// <summary/>
    internal class CnwidssSetupProtocolInfo : ICnwidssSetupProtocolInfo, ICnwidssSetupProtocol2Info
    {
        /// <summary/>
        public int Dot11InfraSupportFrequencyBand
        { get; set; }
    }

    /// <summary/>
    internal class CnwidssSetupApSearchInfo : ICnwidssSetupApSearchInfo
    {
        /// <summary/>
        public CnwidssSetupApSearchInfo(CnwidssMethod.TagSetupApSearchInfo iInfo)
        {
            // A negative count means the printer has not finished searching.
            Dot11APSearchcanResultCount = iInfo.Dot11APSearchcanResultCount < 0 ? (int?)null : iInfo.Dot11APSearchcanResultCount;
        }

        /// <summary/>
        public int? Dot11APSearchcanResultCount
        { get; set; }
    }

    /// <summary/>
    internal class CnwidssSetupApSearchResultInfo : ICnwidssSetupApSearchResultInfo
    {
        /// <summary/>
        public CnwidssSetupApSearchResultInfo(CnwidssMethod.TagSetupApSearchResultInfo iInfo)
        {
            Dot11Ssid = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11Ssid);
            Dot11BssidStr = iInfo.Dot11BssidStr;
            Dot11Authentication = iInfo.Dot11Authentication;
            Dot11Encryption = iInfo.Dot11Encryption;
            Dot11Channel = iInfo.Dot11Channel;
            Dot11SignalLevel = iInfo.Dot11SignalLevel;
        }

        /// <summary/>
        public string Dot11Ssid
        { get; set; }

        /// <summary/>
        public string Dot11BssidStr
        { get; set; }

        /// <summary/>
        public int Dot11Authentication
        { get; set; }

        /// <summary/>
        public int Dot11Encryption
        { get; set; }

        /// <summary/>
        public uint Dot11Channel
        { get; set; }

        /// <summary/>
        public int Dot11SignalLevel
        { get; set; }
    }

    /// <summary/>
    internal class CnwidssSetupUserDot11SetupBssid : ICnwidssSetupUserDot11SetupBssid
    {
        /// <summary/>
        public string Dot11SetupBssidStr
        { get; set; }
    }

    /// <summary/>
    internal class CnwidssSetupInfraInfo : ICnwidssSetupInfraInfo
    {
        /// <summary/>
        public CnwidssSetupInfraInfo(CnwidssMethod.TagSetupInfraInfo iInfo)
        {
            Dot11Mode = iInfo.Dot11Mode;
            DhcpState = iInfo.DhcpState;
            Ipv4ManualAddressStr = iInfo.Ipv4ManualAddressStr;
            Ipv4ManualNetMaskAddressStr = iInfo.Ipv4ManualNetMaskAddressStr;
            Ipv4ManualRouterAddressStr = iInfo.Ipv4ManualRouterAddressStr;
            Ipv6State = iInfo.Ipv6State;
            Ipv6Dhcp6State = iInfo.Ipv6Dhcp6State;
            Ipv6StatelessState = iInfo.Ipv6StatelessState;
            Ipv6ManualState = iInfo.Ipv6ManualState;
            Ipv6ManualAddress = iInfo.Ipv6ManualAddress;
            Ipv6ManualPrefixlen = iInfo.Ipv6ManualPrefixlen;
            Ipv6ManualRouterAddress = iInfo.Ipv6ManualRouterAddress;
            Ipv6ManualRouterPrefixlen = iInfo.Ipv6ManualRouterPrefixlen;
            // Only the first Dot11InfraSsidLength bytes of the SSID buffer are the SSID.
            var ssidBytes = new byte[Math.Max(0, Math.Min(iInfo.Dot11InfraSsidLength, iInfo.Dot11InfraSsid?.Length ?? 0))];
            Array.Copy(iInfo.Dot11InfraSsid ?? new byte[0], ssidBytes, ssidBytes.Length);
            Dot11InfraSsid = GeneralPurposeOperator.ConvertByteToStringUtf8(ssidBytes);
            Dot11InfraAuthentication = iInfo.Dot11InfraAuthentication;
            Dot11InfraEncryption = iInfo.Dot11InfraEncryption;
            Dot11InfraChannel = iInfo.Dot11InfraChannel;
            Dot11InfraWpaPasskey = iInfo.Dot11InfraWpaPasskey;
            Dot11InfraWpaPasskey255 = iInfo.Dot11InfraWpaPasskey255;
        }

        /// <summary/>
        public int Dot11Mode { get; set; }

        /// <summary/>
        public int DhcpState { get; set; }

        /// <summary/>
        public string Ipv4ManualAddressStr { get; set; }

        /// <summary/>
        public string Ipv4ManualNetMaskAddressStr { get; set; }

        /// <summary/>
        public string Ipv4ManualRouterAddressStr { get; set; }

        /// <summary/>
        public int Ipv6State { get; set; }

        /// <summary/>
        public int Ipv6Dhcp6State { get; set; }

        /// <summary/>
        public int Ipv6StatelessState { get; set; }

        /// <summary/>
        public int Ipv6ManualState { get; set; }

        /// <summary/>
        public string Ipv6ManualAddress { get; set; }

        /// <summary/>
        public int Ipv6ManualPrefixlen { get; set; }

        /// <summary/>
        public string Ipv6ManualRouterAddress { get; set; }

        /// <summary/>
        public int Ipv6ManualRouterPrefixlen { get; set; }

        /// <summary/>
        public string Dot11InfraSsid { get; set; }

        /// <summary/>
        public int Dot11InfraAuthentication { get; set; }

        /// <summary/>
        public int Dot11InfraEncryption { get; set; }

        /// <summary/>
        public int Dot11InfraChannel { get; set; }

        /// <summary/>
        public string Dot11InfraWpaPasskey { get; set; }

        /// <summary/>
        public string Dot11InfraWpaPasskey255 { get; set; }

        /// <summary>
        /// Builds the native structure for SetInfo from any ICnwidssSetupInfraInfo; the SSID is
        /// sent as its UTF-8 bytes, cut to the buffer size.
        /// </summary>
        internal static CnwidssMethod.TagSetupInfraInfo ToTag(ICnwidssSetupInfraInfo info)
        {
            var ssid = System.Text.Encoding.UTF8.GetBytes(info.Dot11InfraSsid ?? string.Empty);
            var ssidBuffer = new byte[CnwidssMethod.SsidSize];
            Array.Copy(ssid, ssidBuffer, Math.Min(ssid.Length, ssidBuffer.Length));
            return new CnwidssMethod.TagSetupInfraInfo
            {
                Dot11Mode = info.Dot11Mode,
                DhcpState = info.DhcpState,
                Ipv4ManualAddressStr = info.Ipv4ManualAddressStr,
                Ipv4ManualNetMaskAddressStr = info.Ipv4ManualNetMaskAddressStr,
                Ipv4ManualRouterAddressStr = info.Ipv4ManualRouterAddressStr,
                Ipv6State = info.Ipv6State,
                Ipv6Dhcp6State = info.Ipv6Dhcp6State,
                Ipv6StatelessState = info.Ipv6StatelessState,
                Ipv6ManualState = info.Ipv6ManualState,
                Ipv6ManualAddress = info.Ipv6ManualAddress,
                Ipv6ManualPrefixlen = info.Ipv6ManualPrefixlen,
                Ipv6ManualRouterAddress = info.Ipv6ManualRouterAddress,
                Ipv6ManualRouterPrefixlen = info.Ipv6ManualRouterPrefixlen,
                Dot11InfraSsid = ssidBuffer,
                Dot11InfraSsidLength = Math.Min(ssid.Length, ssidBuffer.Length),
                Dot11InfraAuthentication = info.Dot11InfraAuthentication,
                Dot11InfraEncryption = info.Dot11InfraEncryption,
                Dot11InfraChannel = info.Dot11InfraChannel,
                Dot11InfraWpaPasskey = info.Dot11InfraWpaPasskey,
                Dot11InfraWpaPasskey255 = info.Dot11InfraWpaPasskey255,
            };
        }
    }

    /// <summary>
    /// cnwidss ラッパー: ICnwidssWrapper の各呼び出しを cnwidss ライブラリに渡し、結果の構造体を上のクラスに写す。
    /// </summary>
    public class CnwidssWrapper : DllWrapperBase, ICnwidssWrapper
    {
        /// <summary/>
        public CnwidssError GetInfo(string ipAddress, string macAddress, uint nicIndex, out ICnwidssSetupProtocolInfo info)
        {
            var ret = CnwidssMethod.CNWIDSS_GetProtocolInfo(ipAddress, macAddress, nicIndex, out var tag);
            info = ret == 0 ? new CnwidssSetupProtocolInfo { Dot11InfraSupportFrequencyBand = tag.Dot11InfraSupportFrequencyBand } : null;
            return (CnwidssError)ret;
        }

        /// <summary/>
        public CnwidssError GetInfo(string ipAddress, string macAddress, uint nicIndex, out ICnwidssSetupInfraInfo info)
        {
            var ret = CnwidssMethod.CNWIDSS_GetInfraInfo(ipAddress, macAddress, nicIndex, out var tag);
            info = ret == 0 ? new CnwidssSetupInfraInfo(tag) : null;
            return (CnwidssError)ret;
        }

        /// <summary/>
        public CnwidssError GetInfo(string ipAddress, string macAddress, uint nicIndex, out ICnwidssSetupApSearchInfo info)
        {
            var ret = CnwidssMethod.CNWIDSS_GetApSearchInfo(ipAddress, macAddress, nicIndex, out var tag);
            info = ret == 0 ? new CnwidssSetupApSearchInfo(tag) : null;
            return (CnwidssError)ret;
        }

        /// <summary/>
        public CnwidssError GetInfo(string ipAddress, string macAddress, out ICnwidssSetupUserDot11SetupBssid info)
        {
            return GetBssid(ipAddress, macAddress, 0, out info);
        }

        /// <summary/>
        public CnwidssError GetInfo(string ipAddress, string macAddress, out ICnwidssSetupProtocol2Info info)
        {
            return GetProtocol2(ipAddress, macAddress, 0, out info);
        }

        /// <summary/>
        public CnwidssError GetInfoByIpv6(string ipAddress, string macAddress, out ICnwidssSetupUserDot11SetupBssid info)
        {
            return GetBssid(ipAddress, macAddress, 1, out info);
        }

        /// <summary/>
        public CnwidssError GetInfoByIpv6(string ipAddress, string macAddress, out ICnwidssSetupProtocol2Info info)
        {
            return GetProtocol2(ipAddress, macAddress, 1, out info);
        }

        /// <summary/>
        public CnwidssError SetInfo(string ipAddress, string macAddress, uint setFlag, ICnwidssSetupInfraInfo info, uint nicIndex)
        {
            if (info == null)
            {
                return CnwidssError.CNWIDSS_ERROR_CODE_FAILURE;
            }

            var tag = CnwidssSetupInfraInfo.ToTag(info);
            return (CnwidssError)CnwidssMethod.CNWIDSS_SetInfraInfo(ipAddress, macAddress, setFlag, ref tag, nicIndex);
        }

        /// <summary/>
        public CnwidssError ConnectCLS(int nicIndex, string ssid, string macAddress, out string ipv4Address)
        {
            var buffer = new System.Text.StringBuilder(CnwidssMethod.Ipv4Size);
            var ret = CnwidssMethod.CNWIDSS_ConnectCLS(nicIndex, ssid, macAddress, buffer, buffer.Capacity);
            ipv4Address = ret == 0 ? buffer.ToString() : null;
            return (CnwidssError)ret;
        }

        /// <summary/>
        public CnwidssError DisConnectCLS()
        {
            return (CnwidssError)CnwidssMethod.CNWIDSS_DisConnectCLS();
        }

        /// <summary/>
        public CnwidssError EnumProfileInfo(out List<ICnwidssSetupProfileInfo> profiles)
        {
            profiles = new List<ICnwidssSetupProfileInfo>();
            var ret = CnwidssMethod.CNWIDSS_GetProfileCount(out var count);
            for (var i = 0; ret == 0 && i < count; i++)
            {
                ret = CnwidssMethod.CNWIDSS_GetProfileInfo(i, out var tag);
                if (ret == 0)
                {
                    profiles.Add(new CnwidssSetupProfileInfo(tag));
                }
            }

            return (CnwidssError)ret;
        }

        /// <summary/>
        public CnwidssError ApSearchExecuteWithParams(string ipAddress, string macAddress, string ssid, string bssid, int? channel, SupportFrequencyBand frequencyBand, uint nicIndex)
        {
            return (CnwidssError)CnwidssMethod.CNWIDSS_ApSearchExecuteWithParams(ipAddress, macAddress, ssid, bssid, channel ?? -1, (int)frequencyBand, nicIndex);
        }

        /// <summary/>
        public CnwidssError GetApSearchInfoList(string ipAddress, string macAddress, uint count, uint nicIndex, out List<ICnwidssSetupApSearchResultInfo> results)
        {
            results = new List<ICnwidssSetupApSearchResultInfo>();
            for (uint i = 0; i < count; i++)
            {
                var ret = CnwidssMethod.CNWIDSS_GetApSearchResult(ipAddress, macAddress, i, nicIndex, out var tag);
                if (ret != 0)
                {
                    results = null;
                    return (CnwidssError)ret;
                }

                results.Add(new CnwidssSetupApSearchResultInfo(tag));
            }

            return CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS;
        }

        /// <summary/>
        public CnwidssError SaveConnectInfo(string ipAddress, string macAddress, string serialNumber, string deviceID)
        {
            return (CnwidssError)CnwidssMethod.CNWIDSS_SaveConnectInfo(ipAddress, macAddress, serialNumber, deviceID, 0);
        }

        /// <summary/>
        public CnwidssError SaveConnectInfoByIpv6(string ipAddress, string macAddress, string serialNumber, string deviceID)
        {
            return (CnwidssError)CnwidssMethod.CNWIDSS_SaveConnectInfo(ipAddress, macAddress, serialNumber, deviceID, 1);
        }

        private static CnwidssError GetBssid(string ipAddress, string macAddress, int isIpv6, out ICnwidssSetupUserDot11SetupBssid info)
        {
            var ret = CnwidssMethod.CNWIDSS_GetUserDot11SetupBssid(ipAddress, macAddress, isIpv6, out var tag);
            info = ret == 0 ? new CnwidssSetupUserDot11SetupBssid { Dot11SetupBssidStr = tag.Dot11SetupBssidStr } : null;
            return (CnwidssError)ret;
        }

        private static CnwidssError GetProtocol2(string ipAddress, string macAddress, int isIpv6, out ICnwidssSetupProtocol2Info info)
        {
            var ret = CnwidssMethod.CNWIDSS_GetProtocol2Info(ipAddress, macAddress, isIpv6, out var tag);
            info = ret == 0 ? new CnwidssSetupProtocolInfo() : null;
            return (CnwidssError)ret;
        }
    }
}
