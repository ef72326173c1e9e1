/*
 * Stand-ins for the IVEC transport libraries cnmpu2 (network, ICnmpu2Wrapper) and cnmpu3 (USB
 * port, ICnmpu3Wrapper). A session is opened, pointed at a printer (an IP address; a spooler port
 * or a print queue's port) and a URL; Write hands the XML command to the simulated printer
 * (IvecPrinter) found there in the world, Read returns its answer. A printer that cannot be reached
 * gives CNMPU*_ERR_TIMEOUT. cnmpu3 also reads the printer's IEEE-1284 device ID on the
 * /selnevel/ij/command1/port1 channel.
 */
namespace Selnevel.IJ.Setup.Stubs
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.Threading;
    using System.Xml.Linq;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// cnmpu2 の代替
    /// </summary>
    public class Cnmpu2Wrapper : DllWrapperBase, ICnmpu2Wrapper
    {
        private readonly Sessions sessions = new Sessions();

        /// <inheritdoc/>
        public IntPtr Pu2Open() => this.sessions.Open();

        /// <inheritdoc/>
        public Cnmpu2Error Pu2SetIF(IntPtr handle, Cnmpu2IfType ifType) => (Cnmpu2Error)this.sessions.Set(handle, s => { });

        /// <inheritdoc/>
        public Cnmpu2Error Pu2SetIP(IntPtr handle, string ipAddress) => (Cnmpu2Error)this.sessions.Set(handle, s => s.Printer = StubWorld.PrinterByIp(ipAddress));

        /// <inheritdoc/>
        public Cnmpu2Error Pu2SetUrl(IntPtr handle, string url) => (Cnmpu2Error)this.sessions.Set(handle, s => s.Url = url);

        /// <inheritdoc/>
        public Cnmpu2Error Pu2Write(IntPtr handle, string data) => (Cnmpu2Error)this.sessions.Write(handle, data);

        /// <inheritdoc/>
        public Cnmpu2Error Pu2Read(IntPtr handle, out string data, bool isSmartGS) => (Cnmpu2Error)this.sessions.Read(handle, out data);

        /// <inheritdoc/>
        public Cnmpu2Error Pu2Close(IntPtr handle) => (Cnmpu2Error)this.sessions.Close(handle);
    }

    /// <summary>
    /// cnmpu3 の代替
    /// </summary>
    public class Cnmpu3Wrapper : DllWrapperBase, ICnmpu3Wrapper
    {
        private const string DeviceIdUrl = "/selnevel/ij/command1/port1";

        private readonly Sessions sessions = new Sessions();

        /// <inheritdoc/>
        public IntPtr Pu3Open() => this.sessions.Open();

        /// <inheritdoc/>
        public Cnmpu3Error Pu3SetPrinterName(IntPtr handle, string printerName)
        {
            var port = StubWorld.Queues().FirstOrDefault(q => string.Equals(q.ElementAtOrDefault(0), printerName, StringComparison.OrdinalIgnoreCase))?.ElementAtOrDefault(1);
            return (Cnmpu3Error)this.sessions.Set(handle, s => s.Printer = StubWorld.PrinterByPort(port));
        }

        /// <inheritdoc/>
        public Cnmpu3Error Pu3SetPortName(IntPtr handle, string portName) => (Cnmpu3Error)this.sessions.Set(handle, s => s.Printer = StubWorld.PrinterByPort(portName));

        /// <inheritdoc/>
        public Cnmpu3Error Pu3SetUrl(IntPtr handle, string url) => (Cnmpu3Error)this.sessions.Set(handle, s => s.Url = url);

        /// <inheritdoc/>
        public Cnmpu3Error Pu3Write(IntPtr handle, string data) => (Cnmpu3Error)this.sessions.Write(handle, data);

        /// <inheritdoc/>
        public Cnmpu3Error Pu3Read(IntPtr handle, out string data, bool isSmartGS) => (Cnmpu3Error)this.sessions.Read(handle, out data);

        /// <inheritdoc/>
        public Cnmpu3Error Pu3GetDeviceID(IntPtr handle, out string deviceID)
        {
            deviceID = string.Empty;
            if (!this.sessions.TryGet(handle, out var session))
            {
                return Cnmpu3Error.CNMPU3_ERR_INVALID_HANDLE;
            }

            if (session.Printer == null || session.Url != DeviceIdUrl)
            {
                return Cnmpu3Error.CNMPU3_ERR_TIMEOUT;
            }

            deviceID = StubWorld.DeviceId(session.Printer);
            return Cnmpu3Error.CNMPU3_ERR_SUCCESS;
        }

        /// <inheritdoc/>
        public Cnmpu3Error Pu3Close(IntPtr handle) => (Cnmpu3Error)this.sessions.Close(handle);
    }

    /// <summary>
    /// 通信セッションの表 (戻り値は cnmpu2/cnmpu3 共通のエラー値: 0 成功, 2 ハンドル不正, 3 応答なし)
    /// </summary>
    internal class Sessions
    {
        private const int Success = 0;
        private const int InvalidHandle = 2;
        private const int Timeout = 3;

        private static int lastHandle;

        private readonly ConcurrentDictionary<IntPtr, Session> table = new ConcurrentDictionary<IntPtr, Session>();

        internal IntPtr Open()
        {
            var handle = new IntPtr(Interlocked.Increment(ref lastHandle));
            this.table[handle] = new Session();
            return handle;
        }

        internal bool TryGet(IntPtr handle, out Session session) => this.table.TryGetValue(handle, out session);

        internal int Set(IntPtr handle, Action<Session> set)
        {
            if (!this.table.TryGetValue(handle, out var session))
            {
                return InvalidHandle;
            }

            set(session);
            return Success;
        }

        internal int Write(IntPtr handle, string data)
        {
            if (!this.table.TryGetValue(handle, out var session))
            {
                return InvalidHandle;
            }

            session.Answer = session.Printer != null && session.Url == IvecPrinter.ControlUrl ? IvecPrinter.Answer(session.Printer, data) : null;
            return session.Answer == null ? Timeout : Success;
        }

        internal int Read(IntPtr handle, out string data)
        {
            data = null;
            if (!this.table.TryGetValue(handle, out var session))
            {
                return InvalidHandle;
            }

            data = session.Answer ?? string.Empty;
            session.Answer = null;
            return Success;
        }

        internal int Close(IntPtr handle) => this.table.TryRemove(handle, out _) ? Success : InvalidHandle;

        /// <summary>
        /// 通信セッション
        /// </summary>
        internal class Session
        {
            internal XElement Printer { get; set; }

            internal string Url { get; set; }

            internal string Answer { get; set; }
        }
    }
}
