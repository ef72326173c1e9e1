/*
 * Runs this installer's side of a named pipe conversation with other installer processes through
 * one NamedPipeServerHandler, created at construction and wrapped by
 * LoggerFactory.CreateAutoLogger. The expected order is CreateServer, then WaitConnectionAsync,
 * then ReceiveData and SendData, with IsCommEndRequest telling when the peer is done.
 * CloseAndCreateServer replaces the handler so a new connection can be served. ConnectAndSendData
 * is the client side and does not touch the server handler.
 */
namespace Selnevel.IJ.Setup.Core.Services
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.CoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Common.Utility;

    /// <summary>
    /// ProcessCommService class
    /// </summary>
    public class ProcessCommService : ServiceBase, IProcessCommService
    {
        /// <summary>
        /// serverHandler
        /// </summary>
        private INamedPipeServerHandler serverHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessCommService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">dllWrapperList</param>
        public ProcessCommService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            this.serverHandler = LoggerFactory.CreateAutoLogger(new NamedPipeServerHandler());
        }

        /// <summary>
        /// CreateServer
        /// </summary>
        /// <returns>success or not</returns>
        public bool CreateServer()
        {
            // The pipe name is always CoreConstants.PipeServerName, and a null handler gives
            // false.
            return this.serverHandler?.CreateServer(CoreConstants.PipeServerName) ?? false;
        }

        /// <summary>
        /// For Close and CreateServer
        /// </summary>
        /// <returns>success or not</returns>
        public bool CloseAndCreateServer()
        {
            // The old handler is disposed before its replacement is created and CreateServer opens
            // the same pipe name again.
            this.serverHandler?.Dispose();
            this.serverHandler = LoggerFactory.CreateAutoLogger(new NamedPipeServerHandler());

            return this.CreateServer();
        }

        /// <summary>
        /// ConnectAndSendData
        /// </summary>
        /// <param name="pipeName">pipeName</param>
        /// <param name="sendDataDictionary">sendDataDictionary</param>
        /// <returns>success or not</returns>
        public bool ConnectAndSendData(string pipeName, IReadOnlyDictionary<string, object> sendDataDictionary)
        {
            return NamedPipeClientHandler.SendData(pipeName, sendDataDictionary);
        }

        /// <summary>
        /// WaitConnectionAsync
        /// </summary>
        /// <param name="timeoutForConnection">timeoutForConnection</param>
        /// <returns>success or not</returns>
        public System.Threading.Tasks.Task<bool> WaitConnectionAsync(int timeoutForConnection)
        {
            // The wait runs on a thread-pool task so the caller can await it; the result is false
            // when the handler is null.
            return System.Threading.Tasks.Task.Run(() => this.serverHandler?.WaitForConnection(timeoutForConnection) ?? false);
        }

        /// <summary>
        /// For ReceiveData
        /// </summary>
        /// <returns>recieve data</returns>
        public IReadOnlyDictionary<string, object> ReceiveData()
        {
            // Returns null when there is no server handler.
            return this.serverHandler?.ReadFromStream();
        }

        /// <summary>
        /// For SendData
        /// </summary>
        /// <param name="sendDataDictionary">sendDataDictionary</param>
        /// <returns>success or not</returns>
        public bool SendData(IReadOnlyDictionary<string, object> sendDataDictionary)
        {
            // Returns false when there is no server handler, so the caller cannot tell that case
            // from a failed write.
            return this.serverHandler?.SendDataToStream(sendDataDictionary) ?? false;
        }

        /// <summary>
        /// For IsCommEndRequest
        /// </summary>
        /// <param name="request">request</param>
        /// <returns>end request : true</returns>
        public bool IsCommEndRequest(IReadOnlyDictionary<string, object> request)
        {
            return this.serverHandler?.IsCommEndRequest(request) ?? false;
        }

        /// <summary>
        /// For Terminate
        /// </summary>
        internal override void Terminate()
        {
            // The pipe handler is disposed first, then base.Terminate ends the DLL wrappers at
            // most once.
            this.serverHandler?.Dispose();

            base.Terminate();
        }
    }
}
