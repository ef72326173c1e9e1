/*
 * Contract of the cnwidcs SNMP packet library (v1 community and v3 USM requests).
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    using System;
    using System.Collections.Generic;

    /// <summary>SNMPv3 認証アルゴリズム</summary>
    public enum CNWIDCS_AUTH_ALG
    {
        CNWIDCS_AUTH_ALG_SHA1,
        CNWIDCS_AUTH_ALG_SHA2,
    }

    /// <summary>OIDの値 (ネイティブメモリ)</summary>
    public class CnwidcsValue
    {
        /// <summary>
        /// OctetsToInt takes both the packet and this value, so keep the packet alive until the
        /// value has been read and do not use Ptr after DestroyPacket.
        /// </summary>
        public IntPtr Ptr { get; set; }
    }

    /// <summary>受信したOIDとその値</summary>
    public class CnwidcsOidValue
    {
        public string OidStr { get; set; }

        /// <summary>ASN.1 シンタックス (5:NULL, 128:noSuchObject, 129:noSuchInstance)</summary>
        public int Syntax { get; set; }

        public CnwidcsValue Value { get; set; }
    }

    /// <summary>
    /// cnwidcs ラッパー (戻り値 0 が成功)
    /// </summary>
    public interface ICnwidcsWrapper
    {
        IntPtr CreatePacket(int snmpVersion);

        int SetCommand(IntPtr packet, int command);

        int AddOid(IntPtr packet, List<string> oidList);

        int SetCommunityName(IntPtr packet, string communityName);

        IntPtr CreateCommInstance(string printerIP, string hostIP, uint hostNicIndex);

        int SetUsmWithInitSetupAndSHA2(IntPtr commInstance);

        int DiscoveryV3(IntPtr commInstance);

        /// <summary>
        /// Build sendPacket with CreatePacket, SetCommand and AddOid, plus SetCommunityName for a
        /// community request. After Comm succeeds, read recvPacket with GetOidCount and GetOid.
        /// </summary>
        int Comm(IntPtr commInstance, IntPtr sendPacket, IntPtr recvPacket);

        int GetOidCount(IntPtr packet);

        /// <summary>
        /// Check Syntax before reading Value. The NULL, noSuchObject and noSuchInstance syntaxes
        /// listed on Syntax leave no value to pass to OctetsToInt.
        /// </summary>
        int GetOid(IntPtr packet, uint index, out CnwidcsOidValue oidValue);

        int OctetsToInt(IntPtr packet, CnwidcsValue value, out int intValue);

        void DestroyPacket(IntPtr packet);

        void DestroyCommInstance(IntPtr commInstance);
    }
}
