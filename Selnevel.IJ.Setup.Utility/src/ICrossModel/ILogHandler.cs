/*
 * Host-supplied logging sink for trace messages tagged with the caller's member and file, and for
 * method start, end and error records passed as untyped objects.
 */
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.Common.Utility.ICrossModel
{
    public interface ILogHandler
    {
        void TraceLog(string message, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null);

        void TraceMethodStartLog(object methodCall);

        void TraceMethodEndLog(object methodReturn);

        void TraceErrorLog(object methodReturn);
    }
}
