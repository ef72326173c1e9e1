/*
 * Creates the server end of a named pipe on the local machine and recognizes the request that ends
 * a communication session. CreateServer opens a single-instance, byte-mode stream that grants
 * access only to the built-in Administrators group and the current user. Where the platform
 * rejects an access list, it opens the pipe without one instead. It then starts waiting for a
 * client in the background. The stream and its connection task are kept in the base class for its
 * other members to use.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    /// <summary>
    /// NamedPipeServerHandler
    /// </summary>
    public class NamedPipeServerHandler : NamedPipeHandlerBase, INamedPipeServerHandler
    {
        /// <summary>
        /// CreateServer
        /// </summary>
        /// <param name="pipeName">pipename</param>
        /// <returns>result</returns>
        public bool CreateServer(string pipeName)
        {
            // Only one stream is allowed per handler, so calling CreateServer again returns false
            // without touching the existing pipe.
            if (Stream != null)
            {
                return false;
            }

            try
            {
                try
                {
                // The access list grants read and write to the built-in Administrators group and
                // full control to the running user. No other account receives an allow rule.
                PipeSecurity pipeSecurity = new PipeSecurity();
                pipeSecurity.AddAccessRule(new PipeAccessRule(
                    new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null), PipeAccessRights.ReadWrite, AccessControlType.Allow));
                using (WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent())
                {
                    // When User is null, only the Administrators rule is applied.
                    if (currentIdentity.User != null)
                    {
                        pipeSecurity.AddAccessRule(new PipeAccessRule(
                            currentIdentity.User, PipeAccessRights.FullControl, AccessControlType.Allow));
                    }
                }
                // Because at most one server instance is allowed, opening a second server under
                // the same name fails. That exception reaches the outer catch, which returns
                // false.
                Stream = new NamedPipeServerStream(
                    pipeName,
                    PipeDirection.InOut,
                    1,
                    PipeTransmissionMode.Byte,
                    PipeOptions.Asynchronous,
                    CoreConstants.PipeMaxBufferSize,
                    CoreConstants.PipeMaxBufferSize,
                    pipeSecurity);
                }
                catch (Exception e) when (e is PlatformNotSupportedException || e is NotImplementedException)
                {
                    // Where pipe ACLs are not available (Mono), the pipe is opened without one.
                    Stream = new NamedPipeServerStream(
                        pipeName,
                        PipeDirection.InOut,
                        1,
                        PipeTransmissionMode.Byte,
                        PipeOptions.Asynchronous,
                        CoreConstants.PipeMaxBufferSize,
                        CoreConstants.PipeMaxBufferSize);
                }

                // ReSharper disable PossibleNullReferenceException
                ConnectTask = (Stream as NamedPipeServerStream)?.WaitForConnectionAsync();

                // ReSharper restore PossibleNullReferenceException
            }
            catch (Exception e)
            {
                // Errors that the Mono fallback does not cover, such as a name that is already in
                // use, are only logged and returned as false.
                CrossModelHandler.TraceLog(e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// If the request dictionary is end request of process communication.
        /// </summary>
        /// <param name="request">request dictionary which contains all the request infomation.</param>
        /// <returns>the judge result</returns>
        public bool IsCommEndRequest(IReadOnlyDictionary<string, object> request)
        {
            // A null request is treated as an ordinary request, not as an end request.
            if (request == null)
            {
                return false;
            }

            // Only the presence of the key matters. Its value, even a null one, is not inspected.
            return request.ContainsKey(CoreConstants.ProcessCommEnd);
        }
    }
}
