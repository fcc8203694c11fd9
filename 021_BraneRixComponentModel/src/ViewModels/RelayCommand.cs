using System;
using System.Windows.Input;

namespace BraneRix.ComponentModel.ViewModels
{
    /// <summary>
    /// A command of the view models: runs the given action, allowed while the given test says so.
    /// RaiseRequerySuggested tells bound controls to ask CanExecute again.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute();
        }

        public event EventHandler RequerySuggested { add { CanExecuteChanged += value; } remove { CanExecuteChanged -= value; } }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        public void Execute()
        {
            Execute(null);
        }

        public void RaiseRequerySuggested()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
