/*
 * Serializable record of a command run on a page, with its type, a run count that starts at 1 and
 * rises with CountUp, and the local time of the latest run.
 */
using System;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.Common.ViewModel.Activity
{
    [Serializable]
    public sealed class ViewCommand
    {
        internal ViewCommand(string commandName, ViewCommandType commandType)
        {
            CommandName = commandName;
            CommandType = commandType;
            ExecuteCount = 1;
            ExecuteTime = DateTime.Now;
        }

        public string CommandName { get; }

        public ViewCommandType CommandType { get; }

        public int ExecuteCount { get; private set; }

        public DateTime ExecuteTime { get; private set; }

        public void CountUp()
        {
            ExecuteCount += 1;
            ExecuteTime = DateTime.Now;
        }

        /// <summary>
        /// Equality and hashing use CommandName only, so same-named commands of different type or
        /// count compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ViewCommand command = obj as ViewCommand;
            return null != command && CommandName == command.CommandName;
        }

        public override int GetHashCode()
        {
            return CommandName.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0},{1},{2}", CommandName, CommandType, ExecuteCount);
        }
    }
}
