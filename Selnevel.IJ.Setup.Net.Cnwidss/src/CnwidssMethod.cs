/*
 * P/Invoke declarations of the native cnwidss printer setup library and the structures it fills.
 * Every function returns 0 on success or one of the CnwidssError codes. Strings go to the library
 * as ANSI; SSIDs travel as raw bytes (up to 32, not terminated when 32 long).
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Selnevel.IJ.Setup.Net.Cnwidss
{
    /// <summary>
    /// cnwidss のネイティブ関数と構造体
    /// </summary>
    internal static class CnwidssMethod
    {
        private const string DllName = "cnwidss";

        internal const int SsidSize = 32;
        internal const int KeySize = 64;
        internal const int ProfileNameSize = 256;
        internal const int Ipv4Size = 16;
        internal const int Ipv6Size = 46;
        internal const int MacSize = 18;
        internal const int Wpa2PassSize = 65;
        internal const int Wpa3PassSize = 256;
        internal const int SupportInfoSize = 32;

        /// <summary>プリンタのプロトコル情報</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct TagSetupProtocolInfo
        {
            public int Dot11InfraSupportFrequencyBand;
        }

        /// <summary>プリンタのプロトコル情報2</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct TagSetupProtocol2Info
        {
            public int ProtocolVersion;
        }

        /// <summary>プリンタのインフラストラクチャー設定</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct TagSetupInfraInfo
        {
            public int Dot11Mode;
            public int DhcpState;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Ipv4Size)]
            public string Ipv4ManualAddressStr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Ipv4Size)]
            public string Ipv4ManualNetMaskAddressStr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Ipv4Size)]
            public string Ipv4ManualRouterAddressStr;
            public int Ipv6State;
            public int Ipv6Dhcp6State;
            public int Ipv6StatelessState;
            public int Ipv6ManualState;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Ipv6Size)]
            public string Ipv6ManualAddress;
            public int Ipv6ManualPrefixlen;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Ipv6Size)]
            public string Ipv6ManualRouterAddress;
            public int Ipv6ManualRouterPrefixlen;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SsidSize)]
            public byte[] Dot11InfraSsid;
            public int Dot11InfraSsidLength;
            public int Dot11InfraAuthentication;
            public int Dot11InfraEncryption;
            public int Dot11InfraChannel;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Wpa2PassSize)]
            public string Dot11InfraWpaPasskey;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Wpa3PassSize)]
            public string Dot11InfraWpaPasskey255;
        }

        /// <summary>予約SSID付きのインフラストラクチャー設定</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct TagSetupInfraModeWithReservedInfo
        {
            public int Dot11Mode;
            public int DhcpState;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Ipv4Size)]
            public string Ipv4ManualAddressStr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Ipv4Size)]
            public string Ipv4ManualNetMaskAddressStr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Ipv4Size)]
            public string Ipv4ManualRouterAddressStr;
            public int Ipv6State;
            public int Ipv6Dhcp6State;
            public int Ipv6StatelessState;
            public int Ipv6ManualState;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Ipv6Size)]
            public string Ipv6ManualAddress;
            public int Ipv6ManualPrefixlen;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Ipv6Size)]
            public string Ipv6ManualRouterAddress;
            public int Ipv6ManualRouterPrefixlen;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Wpa2PassSize)]
            public string Dot11InfraReservedWpaPasskey;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Wpa3PassSize)]
            public string Dot11InfraReservedWpaPasskey255;
        }

        /// <summary>予約SSID情報</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct TagSetupInfraReservedSsidInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SsidSize)]
            public byte[] Dot11InfraReservedSsid;
            public int Dot11InfraReservedAuthentication;
        }

        /// <summary>無線対応情報</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct TagSetupDot11SupportInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SupportInfoSize)]
            public byte[] Dot11SupportInfoValidOctet;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SupportInfoSize)]
            public byte[] Dot11SupportInfoData;
        }

        /// <summary>プリンタによるAP検索の状態</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct TagSetupApSearchInfo
        {
            /// <summary>検索結果の件数 (負:未完了)</summary>
            public int Dot11APSearchcanResultCount;
        }

        /// <summary>プリンタが検出したAP</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct TagSetupApSearchResultInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SsidSize)]
            public byte[] Dot11Ssid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MacSize)]
            public string Dot11BssidStr;
            public int Dot11Authentication;
            public int Dot11Encryption;
            public uint Dot11Channel;
            public int Dot11SignalLevel;
        }

        /// <summary>プリンタが接続しているAPのBSSID</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct TagSetupUserDot11SetupBssid
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MacSize)]
            public string Dot11SetupBssidStr;
        }

        /// <summary>OSに保存された無線プロファイル</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct TagSetupProfileInfo
        {
            public int HostNicIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ProfileNameSize)]
            public string ProfileName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SsidSize)]
            public byte[] Dot11Ssid;
            public int Dot11Authentication;
            public int Dot11Encryption;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = KeySize)]
            public byte[] Dot11Key;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = KeySize + 1)]
            public string Dot11EncryptKey;
            [MarshalAs(UnmanagedType.Bool)]
            public bool IsPassPhrase;
            public int Dot11KeySize;
            public int Dot11WepKeyPid;
        }

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int CNWIDSS_GetProtocolInfo(string ipAddress, string macAddress, uint nicIndex, out TagSetupProtocolInfo info);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int CNWIDSS_GetProtocol2Info(string ipAddress, string macAddress, int isIpv6, out TagSetupProtocol2Info info);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int CNWIDSS_GetInfraInfo(string ipAddress, string macAddress, uint nicIndex, out TagSetupInfraInfo info);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int CNWIDSS_SetInfraInfo(string ipAddress, string macAddress, uint setFlag, ref TagSetupInfraInfo info, uint nicIndex);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int CNWIDSS_GetApSearchInfo(string ipAddress, string macAddress, uint nicIndex, out TagSetupApSearchInfo info);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int CNWIDSS_GetUserDot11SetupBssid(string ipAddress, string macAddress, int isIpv6, out TagSetupUserDot11SetupBssid info);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int CNWIDSS_ConnectCLS(int nicIndex, string ssid, string macAddress, StringBuilder ipv4Address, int ipv4AddressSize);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CNWIDSS_DisConnectCLS();

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CNWIDSS_GetProfileCount(out int count);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CNWIDSS_GetProfileInfo(int index, out TagSetupProfileInfo info);

        /// <summary>channel が負の場合、ssid/bssid が null の場合は指定なし</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int CNWIDSS_ApSearchExecuteWithParams(string ipAddress, string macAddress, string ssid, string bssid, int channel, int frequencyBand, uint nicIndex);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int CNWIDSS_GetApSearchResult(string ipAddress, string macAddress, uint index, uint nicIndex, out TagSetupApSearchResultInfo info);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int CNWIDSS_SaveConnectInfo(string ipAddress, string macAddress, string serialNumber, string deviceID, int isIpv6);
    }
}
