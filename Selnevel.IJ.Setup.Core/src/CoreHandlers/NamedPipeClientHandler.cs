/*
 * Sends a dictionary of data from a client process to a named pipe server on the local machine
 * and, when asked, reads back a response dictionary. Each static entry point builds a fresh
 * handler, runs ConnectAndSendData on it and disposes it afterwards, so every call opens and
 * closes its own pipe. ConnectAndSendData fixes the order of steps: CreateClient opens the stream
 * and starts connecting, WaitForConnection waits up to the configured timeout, and only then
 * SendDataToStream writes the request. Stream and ConnectTask are state held in the base class and
 * shared with those inherited calls.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.Properties;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using System.Threading;

namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    /// <summary>
    /// NamedPipeClientHandler
    /// </summary>
    public class NamedPipeClientHandler : NamedPipeHandlerBase, INamedPipeClientHandler
    {
        /// <summary>
        /// CreateClient
        /// </summary>
        /// <param name="pipeName">pipeName</param>
        /// <returns>operation result</returns>
        public bool CreateClient(string pipeName)
        {
            // A handler owns at most one stream, so a second CreateClient on the same instance
            // returns false and leaves the existing stream in place.
            if (Stream != null)
            {
                return false;
            }

            // The "." server name targets the local machine. Identification lets the server learn
            // who the client is without impersonating it, and Asynchronous is required for
            // ConnectAsync.
            Stream = new NamedPipeClientStream(
                ".",
                pipeName,
                PipeDirection.InOut,
                PipeOptions.Asynchronous,
                TokenImpersonationLevel.Identification);

            // ReSharper disable PossibleNullReferenceException
            ConnectTask = (Stream as NamedPipeClientStream)?.ConnectAsync();
            // ReSharper restore PossibleNullReferenceException
            return true;
        }

        /// <summary>
        /// SendData (In client process, send data to other process)
        /// </summary>
        /// <param name="pipeName">pipeName</param>
        /// <param name="sendDataDictionary">sendDataDictionary</param>
        /// <returns>operation result</returns>
        public static bool SendData(
            string pipeName,
            IReadOnlyDictionary<string, object> sendDataDictionary)
        {
            // The using block disposes the handler, and the pipe with it, whether the send
            // succeeds or fails.
            using (INamedPipeClientHandler clientHandler = new NamedPipeClientHandler())
            {
                return ConnectAndSendData(pipeName, sendDataDictionary, clientHandler);
            }
        }

        /// <summary>
        /// SendDataAndGetResponse (In client process,after send data to other process,
        /// wait for the response data.)
        /// </summary>
        /// <param name="pipeName">pipeName</param>
        /// <param name="requestDictionary">requestDictionary</param>
        /// <returns>Response data</returns>
        public static IReadOnlyDictionary<string, object> SendDataAndGetResponse(
            string pipeName,
            IReadOnlyDictionary<string, object> requestDictionary)
        {
            using (INamedPipeClientHandler clientHandler = new NamedPipeClientHandler())
            {
                // Any connect or send failure gives the caller null instead of a response.
                if (!ConnectAndSendData(pipeName, requestDictionary, clientHandler))
                {
                    return null;
                }

                // The response is read on the same connection, and only after the request has been
                // written.
                return clientHandler.ReadFromStream();
            }
        }

        private static bool ConnectAndSendData(
            string pipeName,
            IReadOnlyDictionary<string, object> sendDataDictionary,
            INamedPipeClientHandler clientHandler)
        {
            if (!clientHandler.CreateClient(pipeName))
            {
                CrossModelHandler.TraceLog("Failed to CreateClient");
                return false;
            }

            // Sending must wait for this step. A timeout is logged and reported as false, and no
            // data is written.
            if (!clientHandler.WaitForConnection(CoreConstants.TimeoutForPipeConnection))
            {
                CrossModelHandler.TraceLog("Connection Timeout");
                return false;
            }

            // Send data to server process.
            return clientHandler.SendDataToStream(sendDataDictionary);
        }
    }
}
