/*
 * Reads a printer's initial setup state over SNMP through a native wrapper.
 * GetInitSetupStateOidInfoBySNMPV3 first runs an SNMPv1 probe. The probe asks for two support-info
 * OIDs, using a community name read from a file or a default, and decides whether SHA2
 * authentication can be used. The method then builds an SNMPv3 request for the setup-state OID and
 * applies the SHA2 setting when it was chosen. It runs discovery and the exchange with up to two
 * attempts each and converts the returned octets to an integer. Each exchange creates its own
 * packet and communication handles and releases them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    /// <summary>
    /// SnmpHandler
    /// </summary>
    internal class SnmpHandler : ISnmpHandler
    {
        /// <summary>
        /// Performs every packet, OID and communication call, and frees the native handles it
        /// creates.
        /// </summary>
        private readonly ICnwidcsWrapper cnwidcsWrapper;

        /// <summary>
        /// Used only to read the INI entry that points to the community name file.
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// The printer address, the host address and the host interface index are passed unchanged
        /// to every CreateCommInstance call.
        /// </summary>
        private readonly string printerIP;

        private readonly string hostIP;

        private readonly uint hostNicIndex;

        /// <summary>
        /// SnmpHandler
        /// </summary>
        /// <param name="cnwidcsWrapper">cnwidcsWrapper</param>
        /// <param name="cnwwapiWrapper">cnwwapiWrapper</param>
        /// <param name="printerIP">printerIP</param>
        /// <param name="hostIP">hostIP</param>
        /// <param name="hostNicIndex">hostNicIndex</param>
        internal SnmpHandler(
            ICnwidcsWrapper cnwidcsWrapper,
            ICnwwapiWrapper cnwwapiWrapper,
            string printerIP,
            string hostIP,
            uint hostNicIndex)
        {
            this.cnwidcsWrapper = cnwidcsWrapper;
            this.cnwwapiWrapper = cnwwapiWrapper;
            this.printerIP = printerIP;
            this.hostIP = hostIP;
            this.hostNicIndex = hostNicIndex;
        }

        /// <summary>
        /// GetInitSetupStateOidInfoBySNMPV3
        /// </summary>
        /// <returns>oid value of setup state</returns>
        public int? GetInitSetupStateOidInfoBySNMPV3()
        {
            // Without a printer address or host address, no request is attempted and the caller
            // gets null.
            if (printerIP == null || hostIP == null || hostNicIndex < 0)
            {
                return null;
            }

            // The v1 probe runs first and frees its own handles before any v3 handle is allocated.
            // Any failure in the probe yields SHA1, which skips the SHA2 step below.
            var getAuth = GetSNMPV3SupportAuthBySNMPv1();
            // All handles start as IntPtr.Zero so the finally block can pass each of them to the
            // destroy calls, whichever step returned early.
            var sendPacketInstance = IntPtr.Zero;
            var recvPacketInstance = IntPtr.Zero;
            var commInstance = IntPtr.Zero;

            try
            {
                // ----------------------
                // create packet instance
                // ----------------------
                sendPacketInstance = cnwidcsWrapper.CreatePacket(CoreConstants.SnmpVersionV3);
                if (sendPacketInstance == IntPtr.Zero)
                {
                    CrossModelHandler.TraceLog("GetOid:sendPacketInstance could not be initialize");
                    return null;
                }

                // Uses the same command code as the v1 probe, and any nonzero return counts as a
                // failure.
                var ret = cnwidcsWrapper.SetCommand(sendPacketInstance, 160);
                if (ret != 0)
                {
                    CrossModelHandler.TraceLog("GetOid:SetCommand is Failed");
                    return null;
                }

                // Only the setup-state OID is requested, which is why the response is read at
                // index 0 below.
                var sendOidList = new List<string>
                {
                    CoreConstants.OID_canNetAdptInitialSetupState
                };
                ret = cnwidcsWrapper.AddOid(sendPacketInstance, sendOidList);
                if (ret != 0)
                {
                    CrossModelHandler.TraceLog("GetOid:AddOid is Failed");
                    return null;
                }

                // ----------------------
                // create packet instance
                // ----------------------
                recvPacketInstance = cnwidcsWrapper.CreatePacket(CoreConstants.SnmpVersionV3);
                // This packet is passed to Comm alongside the send packet and is later read for
                // the result OIDs.
                if (recvPacketInstance == IntPtr.Zero)
                {
                    CrossModelHandler.TraceLog("GetOid:recvPacketInstance could not be initialize");
                    return null;
                }

                // --------------------
                // create comm instance
                // --------------------
                commInstance = cnwidcsWrapper.CreateCommInstance(printerIP, hostIP, hostNicIndex);

                // ---------------------------
                // Set with Init Setup And SHA2
                // ---------------------------
                if (getAuth == CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA2)
                {
                    // This step runs only when the probe reported both SHA1 and SHA2 support;
                    // otherwise the comm instance is used as created. A nonzero return here ends
                    // the query with null.
                    ret = cnwidcsWrapper.SetUsmWithInitSetupAndSHA2(commInstance);
                    if (ret != 0)
                    {
                        CrossModelHandler.TraceLog("SetUsm:" + ret);
                        return null;
                    }
                }

                // -------------
                // do discovery
                // -------------
                for (var i = 0; i < 2; i++)
                {
                    // Discovery gets up to two attempts: the loop stops on the first 0, and ret
                    // keeps the last result. A failure followed by a success proceeds, while two
                    // failures end the query.
                    ret = cnwidcsWrapper.DiscoveryV3(commInstance);
                    if (ret == 0)
                    {
                        break;
                    }
                }

                if (ret != 0)
                {
                    CrossModelHandler.TraceLog("DiscoveryV3:" + ret);
                    return null;
                }

                // --------
                // do comm
                // --------
                for (var i = 0; i < 2; i++)
                {
                    // Comm uses the same two-attempt pattern. For results 5 and then 0, the second
                    // attempt breaks out of the loop and the code continues.
                    ret = cnwidcsWrapper.Comm(commInstance, sendPacketInstance, recvPacketInstance);
                    if (ret == 0)
                    {
                        break;
                    }
                }

                if (ret != 0)
                {
                    CrossModelHandler.TraceLog("GetOid:Comm:" + ret);
                    return null;
                }

                // ---------------
                // get result oids
                // ---------------
                var recvOidCount = cnwidcsWrapper.GetOidCount(recvPacketInstance);

                // An empty response gives null. The value logged here is ret from the exchange
                // step.
                if (recvOidCount == 0)
                {
                    CrossModelHandler.TraceLog("GetOid:GetOidCount:" + ret);
                    return null;
                }

                // Only the first OID is read, because only one was requested.
                ret = cnwidcsWrapper.GetOid(recvPacketInstance, 0, out var recvOidValue);

                if (ret != 0)
                {
                    CrossModelHandler.TraceLog("GetOid:GetOid:" + ret);
                    return null;
                }

                // Syntax 128 or 129 is handled as the setup-state OID being absent, as the log
                // below states. Any other syntax goes to the integer conversion, including a null
                // recvOidValue, whose null Syntax compares unequal to both values.
                if (!(recvOidValue?.Syntax == 128
                      || recvOidValue?.Syntax == 129))
                {
                    var ptr = IntPtr.Zero;
                    ret = cnwidcsWrapper.OctetsToInt(ptr,  recvOidValue?.Value, out var setupValue);
                    // A nonzero result from the conversion becomes null rather than a partial
                    // value.
                    return ret == 0 ? setupValue : (int?)null;
                }
                else
                {
                    // This branch falls through to the final return, so the caller gets null.
                    CrossModelHandler.TraceLog("OID_canNetAdptInitialSetupState is null, "
                                               + "so before 25 fall printer");
                }
            }
            finally
            {
                // Runs on every return path, including the early ones, so each of the three
                // handles is passed to its destroy call once per call.
                cnwidcsWrapper.DestroyPacket(sendPacketInstance);
                cnwidcsWrapper.DestroyPacket(recvPacketInstance);
                cnwidcsWrapper.DestroyCommInstance(commInstance);
            }

            // Reached only from the absent-OID branch, because every other path returns inside the
            // try block.
            return null;
        }

        /// <summary>
        /// GetSupportAuthBySNMPv1
        /// </summary>
        /// <returns>auth supported</returns>
        private CNWIDCS_AUTH_ALG GetSNMPV3SupportAuthBySNMPv1()
        {
            // Every failure below returns SHA1, so SHA2 is chosen only when the whole exchange
            // succeeds and both support flags are set.
            var sendPacketInstance = IntPtr.Zero;
            var recvPacketInstance = IntPtr.Zero;
            var commInstance = IntPtr.Zero;

            try
            {
                // ----------------------
                // create packet instance
                // ----------------------
                sendPacketInstance = cnwidcsWrapper.CreatePacket(CoreConstants.SnmpVersionV1);

                // Send packet is not null.
                if (sendPacketInstance == IntPtr.Zero)
                {
                    CrossModelHandler.TraceLog(
                        "GetSupportAuthBySNMPv1:sendPacketInstance could not be initialize");
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                // --------------------
                // set community name
                // --------------------
                if (!GetCommunityNameByFile(out var communityName))
                {
                    // It will be executed when in detect reinstall partern.
                    communityName = CoreConstants.DefaultCommunityName;
                }

                var ret = cnwidcsWrapper.SetCommunityName(sendPacketInstance, communityName);
                if (ret != 0)
                {
                    CrossModelHandler.TraceLog(
                        "GetSupportAuthBySNMPv1:SetCommnutityName is Failed");
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                // -------------
                // set command
                // -------------
                ret = cnwidcsWrapper.SetCommand(sendPacketInstance, 160);
                if (ret != 0)
                {
                    CrossModelHandler.TraceLog(
                        "GetSupportAuthBySNMPv1:SetCommand is Failed");
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                // ---------
                // add oid
                // ---------
                var sendOidList = new List<string>
                {
                    CoreConstants.OID_canDot11SupportInfoValidOctet,
                    CoreConstants.OID_canDot11SupportInfoData
                };
                // Both support-info OIDs are requested in one packet, and each sets its own flag
                // in the loop below.
                ret = cnwidcsWrapper.AddOid(sendPacketInstance, sendOidList);
                if (ret != 0)
                {
                    CrossModelHandler.TraceLog(
                        "GetSupportAuthBySNMPv1:AddOid is Failed");
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                // ----------------------
                // create packet instance
                // ----------------------
                recvPacketInstance = cnwidcsWrapper.CreatePacket(CoreConstants.SnmpVersionV1);

                // Receive packet is not null.
                if (recvPacketInstance == IntPtr.Zero)
                {
                    CrossModelHandler.TraceLog(
                        "GetSupportAuthBySNMPv1:recvPacketInstance could not be initialize");
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                // --------------------
                // create comm instance
                // --------------------
                commInstance = cnwidcsWrapper.CreateCommInstance(
                    printerIP, hostIP, hostNicIndex);

                // --------
                // do comm
                // --------
                for (var i = 0; i < 2; i++)
                {
                    // Uses the same two-attempt retry as the v3 path: ret keeps the last result.
                    ret = cnwidcsWrapper.Comm(commInstance, sendPacketInstance, recvPacketInstance);
                    if (ret == 0)
                    {
                        break;
                    }
                }

                if (ret != 0)
                {
                    CrossModelHandler.TraceLog("GetSupportAuthBySNMPv1:Comm:" + ret);
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                // ---------------
                // get result oids
                // ---------------
                var recvOidCount = cnwidcsWrapper.GetOidCount(recvPacketInstance);

                // An empty response falls back to SHA1.
                if (recvOidCount == 0)
                {
                    CrossModelHandler.TraceLog("GetSupportAuthBySNMPv1:GetOidCount:" + ret);
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                // A flag stays false when its OID is missing from the response, which also leads
                // to SHA1.
                var isSupportAuthSHA1 = false;
                var isSupportAuthSHA2 = false;
                for (var i = 0; i < recvOidCount; i++)
                {
                    ret = cnwidcsWrapper.GetOid(recvPacketInstance, (uint)i, out var recvOidValue);

                    if (ret != 0)
                    {
                        CrossModelHandler.TraceLog(
                            "GetSupportAuthBySNMPv1:GetOid:" + ret);
                        return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                    }

                    // An OID with no name or no value data can be neither matched nor read, so it
                    // ends the probe with SHA1.
                    if (string.IsNullOrEmpty(recvOidValue?.OidStr)
                        || recvOidValue == null
                        || recvOidValue.Value?.Ptr == null)
                    {
                        CrossModelHandler.TraceLog(
                            "GetSupportAuthBySNMPv1:GetOid: snmpOidValue is invalid");
                        return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                    }

                    // Syntax 5 on any returned OID is treated, as the log text states, as the
                    // support info being absent.
                    if (recvOidValue.Syntax == 5)
                    {
                        CrossModelHandler.TraceLog(
                            "GetSupportAuthBySNMPv1;"
                            + "DOT11SUPPORTINFOVALIDOCTET"
                            + " is null, "
                            + "so before 22 fall printer");
                        return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                    }

                    if (recvOidValue.OidStr == CoreConstants.OID_canDot11SupportInfoValidOctet)
                    {
                        // Reads a single byte of the unmanaged octet string at offset OID_Octet3.
                        // That offset must fall inside the returned buffer.
                        var initSetupOctet = Marshal.ReadByte(
                            recvOidValue.Value.Ptr + CoreConstants.OID_Octet3);
                        // Convert.ToBoolean is true for any nonzero result. If the byte masked
                        // with OID_InitsetupAuthSupport leaves, say, 4, SHA1 support is true; a
                        // result of 0 gives false.
                        isSupportAuthSHA1 =
                            Convert.ToBoolean(initSetupOctet & CoreConstants.OID_InitsetupAuthSupport);
                    }

                    if (recvOidValue.OidStr == CoreConstants.OID_canDot11SupportInfoData)
                    {
                        // SHA2 support is read the same way, at offset OID_Octet25 with the SHA2
                        // flag mask.
                        var initSetupOctet = Marshal.ReadByte(recvOidValue.Value.Ptr + CoreConstants.OID_Octet25);
                        isSupportAuthSHA2 = Convert.ToBoolean(
                            initSetupOctet & CoreConstants.OID_InitsetupAuthSupportFlags_SHA2);
                    }
                }

                // SHA2 requires both flags. SHA1 support alone, or SHA2 support alone, still
                // returns SHA1.
                if (isSupportAuthSHA1 && isSupportAuthSHA2)
                {
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA2;
                }
            }
            finally
            {
                // Handles still at IntPtr.Zero are also passed to the destroy calls when creation
                // stopped early.
                cnwidcsWrapper.DestroyPacket(sendPacketInstance);
                cnwidcsWrapper.DestroyPacket(recvPacketInstance);
                cnwidcsWrapper.DestroyCommInstance(commInstance);
            }

            return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
        }

        /// <summary>
        /// Returns true with a name only when three things hold: the indicator file exists, its INI
        /// entry names a readable file, and that file holds a valid name. Otherwise it returns
        /// false, and the caller uses the default.
        /// </summary>
        private bool GetCommunityNameByFile(out string communityName)
        {
            // Set first because an out parameter must be assigned on every return path.
            communityName = null;
            var indicateFilePath = CoreConstants.CommunityNameStoreLocationIndicateFilePath;
            if (!File.Exists(indicateFilePath))
            {
                return false;
            }

            try
            {
                var fileRelPath = "";
                // Reads the key "path=" in section "cnwidcn" of the indicator file. A false result
                // means there is no usable path.
                var ret = cnwwapiWrapper.CnwwapiGetStringFromINI(
                    indicateFilePath,
                    "cnwidcn",
                    "path=",
                    out fileRelPath);
                if (!ret)
                {
                    return false;
                }

                // The %PROGRAM_DATA% placeholder is expanded to the common application data
                // folder. A null path makes the FileStream constructor throw, and the catch turns
                // that into false.
                var filePath = fileRelPath
                    ?.Replace(
                        "%PROGRAM_DATA%",
                        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));

                // The file is opened read-only. A missing or locked file raises an exception,
                // which the catch logs and returns as false.
                using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                using (var communityFileReader = new StreamReader(fileStream))
                {
                    communityName = communityFileReader?.ReadToEnd();

                    // The whole file content is validated before trimming, trailing line feed
                    // included. A carriage return before the final line feed fails the check,
                    // because it is not a letter or digit.
                    if (!IsValidCommunityName(communityName))
                    {
                        return false;
                    }

                    // The pattern's $ also matches before one final line feed, which is not part
                    // of the name.
                    communityName = communityName.TrimEnd('\n');
                }
            }
            catch (Exception e)
            {
                // Any I/O or path error is logged and reported as no name from the file.
                CrossModelHandler.TraceLog("GetCommunityNameByFile:" + e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A valid name is non-empty, consists only of ASCII letters and digits, and is at most 32
        /// characters long.
        /// </summary>
        private static bool IsValidCommunityName(string communityName)
        {
            if (string.IsNullOrEmpty(communityName))
            {
                return false;
            }

            // A name followed by exactly one line feed passes this check. An embedded space or two
            // trailing line feeds do not.
            if (!Regex.IsMatch(communityName, "^[a-zA-Z0-9]+$"))
            {
                return false;
            }

            // The length includes any trailing line feed. Thirty-two letters plus a line feed make
            // 33 characters and are rejected, while 31 letters plus a line feed pass and are
            // trimmed to 31.
            if (communityName.Length > 32)
            {
                return false;
            }

            return true;
        }
    }
}
