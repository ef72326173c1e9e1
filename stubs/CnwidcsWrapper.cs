/*
 * Stand-in for the cnwidcs SNMP packet library (ICnwidcsWrapper). Packets and sessions live in
 * handle tables; Comm sends a GetRequest to the simulated printer at the session's address
 * (StubWorld), whose agent answers from its world attributes: SNMPv1 only with its community
 * (default "public"), SNMPv3 only when it has snmpV3 and, for a SHA2 session, sha2, after
 * DiscoveryV3. It knows the wireless support OIDs (32-octet strings: octet 3 bit 0x01 =
 * initSetupAuth, octet 25 bit 0x02 = sha2; NULL on printers without initSetupAuth) and the
 * initial-setup state (INTEGER initSetupState, noSuchObject without it). Values are handed out
 * in native memory that DestroyPacket frees; a printer that does not answer gives error 1.
 */
namespace Selnevel.IJ.Setup.Stubs
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Xml.Linq;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// cnwidcs の代替
    /// </summary>
    public class CnwidcsWrapper : DllWrapperBase, ICnwidcsWrapper
    {
        private const int NoAnswer = 1;
        private const int InvalidHandle = 2;
        private const int SyntaxInteger = 2;
        private const int SyntaxOctets = 4;
        private const int SyntaxNull = 5;
        private const int SyntaxNoSuchObject = 128;

        private static int lastHandle;

        private readonly ConcurrentDictionary<IntPtr, Packet> packets = new ConcurrentDictionary<IntPtr, Packet>();

        private readonly ConcurrentDictionary<IntPtr, Session> sessions = new ConcurrentDictionary<IntPtr, Session>();

        /// <inheritdoc/>
        public IntPtr CreatePacket(int snmpVersion)
        {
            var handle = NewHandle();
            this.packets[handle] = new Packet { Version = snmpVersion };
            return handle;
        }

        /// <inheritdoc/>
        public int SetCommand(IntPtr packet, int command) => this.WithPacket(packet, p => p.Command = command);

        /// <inheritdoc/>
        public int AddOid(IntPtr packet, List<string> oidList) => this.WithPacket(packet, p => p.Oids.AddRange(oidList ?? new List<string>()));

        /// <inheritdoc/>
        public int SetCommunityName(IntPtr packet, string communityName) => this.WithPacket(packet, p => p.Community = communityName);

        /// <inheritdoc/>
        public IntPtr CreateCommInstance(string printerIP, string hostIP, uint hostNicIndex)
        {
            var handle = NewHandle();
            this.sessions[handle] = new Session { Printer = StubWorld.PrinterByIp(printerIP) };
            return handle;
        }

        /// <inheritdoc/>
        public int SetUsmWithInitSetupAndSHA2(IntPtr commInstance) => this.WithSession(commInstance, s => s.IsSha2 = true);

        /// <inheritdoc/>
        public int DiscoveryV3(IntPtr commInstance)
        {
            if (!this.sessions.TryGetValue(commInstance, out var session))
            {
                return InvalidHandle;
            }

            session.IsDiscovered = session.Printer != null && session.Printer.Flag("snmpV3") && (!session.IsSha2 || session.Printer.Flag("sha2"));
            return session.IsDiscovered ? 0 : NoAnswer;
        }

        /// <inheritdoc/>
        public int Comm(IntPtr commInstance, IntPtr sendPacket, IntPtr recvPacket)
        {
            if (!this.sessions.TryGetValue(commInstance, out var session) || !this.packets.TryGetValue(sendPacket, out var send) || !this.packets.TryGetValue(recvPacket, out var recv))
            {
                return InvalidHandle;
            }

            var printer = session.Printer;
            var isAnswered = printer != null && send.Command == 160 && (send.Version == CoreConstants.SnmpVersionV3
                ? session.IsDiscovered
                : send.Community == (printer.Attr("community") ?? CoreConstants.DefaultCommunityName));
            if (!isAnswered)
            {
                return NoAnswer;
            }

            recv.Free();
            recv.Values.AddRange(send.Oids.Select(oid => Answer(printer, oid)));
            return 0;
        }

        /// <inheritdoc/>
        public int GetOidCount(IntPtr packet) => this.packets.TryGetValue(packet, out var p) ? p.Values.Count : 0;

        /// <inheritdoc/>
        public int GetOid(IntPtr packet, uint index, out CnwidcsOidValue oidValue)
        {
            oidValue = null;
            if (!this.packets.TryGetValue(packet, out var p) || index >= p.Values.Count)
            {
                return InvalidHandle;
            }

            oidValue = p.Values[(int)index];
            return 0;
        }

        /// <inheritdoc/>
        public int OctetsToInt(IntPtr packet, CnwidcsValue value, out int intValue)
        {
            intValue = 0;
            if (value == null || value.Ptr == IntPtr.Zero)
            {
                return InvalidHandle;
            }

            for (var i = 0; i < 4; i++)
            {
                intValue = (intValue << 8) | Marshal.ReadByte(value.Ptr + i);
            }

            return 0;
        }

        /// <inheritdoc/>
        public void DestroyPacket(IntPtr packet)
        {
            if (this.packets.TryRemove(packet, out var p))
            {
                p.Free();
            }
        }

        /// <inheritdoc/>
        public void DestroyCommInstance(IntPtr commInstance)
        {
            this.sessions.TryRemove(commInstance, out _);
        }

        private static IntPtr NewHandle() => new IntPtr(Interlocked.Increment(ref lastHandle));

        /// <summary>模擬プリンタのエージェントの応答</summary>
        private static CnwidcsOidValue Answer(XElement printer, string oid)
        {
            byte[] octets = null;
            var syntax = SyntaxNoSuchObject;
            if ((oid == CoreConstants.OID_canDot11SupportInfoValidOctet || oid == CoreConstants.OID_canDot11SupportInfoData) && printer.Attr("initSetupAuth") == null)
            {
                syntax = SyntaxNull;
            }
            else if (oid == CoreConstants.OID_canDot11SupportInfoValidOctet)
            {
                octets = new byte[32];
                octets[CoreConstants.OID_Octet3] = printer.Flag("initSetupAuth") ? CoreConstants.OID_InitsetupAuthSupport : (byte)0;
                syntax = SyntaxOctets;
            }
            else if (oid == CoreConstants.OID_canDot11SupportInfoData)
            {
                octets = new byte[32];
                octets[CoreConstants.OID_Octet25] = printer.Flag("sha2") ? CoreConstants.OID_InitsetupAuthSupportFlags_SHA2 : (byte)0;
                syntax = SyntaxOctets;
            }
            else if (oid == CoreConstants.OID_canNetAdptInitialSetupState && printer.Attr("initSetupState") != null)
            {
                var state = printer.Number("initSetupState");
                octets = new[] { (byte)(state >> 24), (byte)(state >> 16), (byte)(state >> 8), (byte)state };
                syntax = SyntaxInteger;
            }

            var ptr = IntPtr.Zero;
            if (octets != null)
            {
                ptr = Marshal.AllocHGlobal(octets.Length);
                Marshal.Copy(octets, 0, ptr, octets.Length);
            }

            return new CnwidcsOidValue { OidStr = oid, Syntax = syntax, Value = new CnwidcsValue { Ptr = ptr } };
        }

        private int WithPacket(IntPtr packet, Action<Packet> action)
        {
            if (!this.packets.TryGetValue(packet, out var p))
            {
                return InvalidHandle;
            }

            action(p);
            return 0;
        }

        private int WithSession(IntPtr commInstance, Action<Session> action)
        {
            if (!this.sessions.TryGetValue(commInstance, out var s))
            {
                return InvalidHandle;
            }

            action(s);
            return 0;
        }

        private class Packet
        {
            internal int Version { get; set; }

            internal int Command { get; set; }

            internal string Community { get; set; }

            internal List<string> Oids { get; } = new List<string>();

            internal List<CnwidcsOidValue> Values { get; } = new List<CnwidcsOidValue>();

            internal void Free()
            {
                foreach (var value in this.Values.Where(v => v.Value.Ptr != IntPtr.Zero))
                {
                    Marshal.FreeHGlobal(value.Value.Ptr);
                }

                this.Values.Clear();
            }
        }

        private class Session
        {
            internal XElement Printer { get; set; }

            internal bool IsSha2 { get; set; }

            internal bool IsDiscovered { get; set; }
        }
    }
}
