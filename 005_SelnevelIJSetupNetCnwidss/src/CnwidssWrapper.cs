/*
 * Copies the native library's marshaled setup structures into managed objects that the rest of the
 * setup code reaches through Core interfaces. Each class takes one CnwidssMethod tag struct in its
 * constructor and copies its fields across. SSID bytes become strings through
 * GeneralPurposeOperator, and the profile's key bytes become text whose form depends on the
 * passphrase flag. The classes share no state and need no call order beyond construction, and
 * every property keeps a public setter.
 */
using System;
using System.Globalization;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.Abstract;
using Selnevel.IJ.Setup.Core.IDllWrappers;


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
}
