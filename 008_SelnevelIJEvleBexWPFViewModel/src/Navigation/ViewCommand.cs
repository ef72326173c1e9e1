/*
 * Serializable record of a command run on a page, with its type and a run count that starts at 1
 * and rises with CountUp.
 */
using System;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Navigation
{
    [Serializable]
    public sealed class ViewCommand
    {
        internal ViewCommand(string commandName, ViewCommandType commandType)
        {
            CommandName = commandName;
            CommandType = commandType;
            ExecuteCount = 1;
        }

        public string CommandName { get; }

        public ViewCommandType CommandType { get; }

        public int ExecuteCount { get; private set; }

        public void CountUp()
        {
            ExecuteCount += 1;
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
