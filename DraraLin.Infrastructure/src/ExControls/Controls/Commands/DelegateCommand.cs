/*
 * Wraps two delegates as a WPF ICommand. CanExecuteChanged fires only when RaiseCanExecuteChanged
 * is called, so AppVm must call it whenever a value its canExecute reads changes.
 */
using System;
using System.Windows.Input;

namespace DraraLin.ExControls.Controls.Commands
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // A null canExecute leaves the command always enabled.
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
