/*
 * ICommand over one action, as returned by ViewModelBase.RegisterCommand; it can always execute and
 * ignores the command parameter.
 */
using System;
using System.Windows.Input;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    public class CommandExecutor : ICommand
    {
        private readonly Action action;

        public CommandExecutor(Action action)
        {
            this.action = action;
        }

        /// <inheritdoc />
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        /// <inheritdoc />
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <inheritdoc />
        public void Execute(object parameter)
        {
            this.Execute();
        }

        /// <summary>
        /// Runs the action.
        /// </summary>
        public void Execute()
        {
            this.action?.Invoke();
        }
    }
}
