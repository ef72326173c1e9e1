/*
 * Serializable named process result whose value can be overwritten, as RegisterProcessResult does
 * for a repeated name.
 */
using System;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.Common.ViewModel.Activity
{
    [Serializable]
    public sealed class ViewProcess
    {
        internal ViewProcess(string processName, object processResult)
        {
            ProcessName = processName;
            ProcessResult = processResult;
        }

        public string ProcessName { get; }

        public object ProcessResult { get; set; }

        /// <summary>
        /// Identity is ProcessName alone; ProcessResult plays no part in equality or hashing.
        /// </summary>
        public override bool Equals(object obj)
        {
            ViewProcess command = obj as ViewProcess;
            return null != command && ProcessName == command.ProcessName;
        }

        public override int GetHashCode()
        {
            return ProcessName.GetHashCode();
        }

        /// <summary>
        /// Formats as the name and the result joined by a comma.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0},{1}", ProcessName, ProcessResult);
        }
    }
}
