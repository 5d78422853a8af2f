/*
 * Adapts delegates to WPF's ICommand in two forms, one with a typed parameter and one without.
 * Execute and CanExecute forward to the stored delegates, and with no predicate the command is
 * always enabled. CanExecuteChanged forwards to CommandManager.RequerySuggested, so enabled state
 * is re-checked whenever WPF re-queries commands, not when the predicate's inputs change.
 */
using System;
using System.Windows.Input;

namespace Calbelia.Windows.Input
{
    public class RelayCommand<T> : ICommand
    {

        #region Fields

        readonly Action<T> _execute;
        readonly Predicate<T> _canExecute;

        #endregion // Fields


        #region Constructors

        public RelayCommand(Action<T> execute)
            : this(execute, null)
        {
        }


        /// <summary>
        /// execute is required, so a null value fails here at construction rather than on first
        /// use.
        /// </summary>
        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }

        #endregion


        #region ICommand

        public event EventHandler CanExecuteChanged
        {
            // Subscribing is skipped when there is no predicate, because CanExecute then always
            // returns true.
            add { if (_canExecute != null) CommandManager.RequerySuggested += value; }
            remove { if (_canExecute != null) CommandManager.RequerySuggested -= value; }
        }

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // The cast needs parameter to be a T. Any other type throws InvalidCastException, and
            // null throws when T is a value type.
            return _canExecute == null || _canExecute((T)parameter);
        }


        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }

        #endregion
    }


    public class RelayCommand : ICommand
    {

        #region Fields

        readonly Action _execute;
        readonly Func<bool> _canExecute;

        #endregion


        #region Constructors

        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }


        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }

        #endregion


        #region ICommand

        public event EventHandler CanExecuteChanged
        {
            add { if (_canExecute != null) CommandManager.RequerySuggested += value; }
            remove { if (_canExecute != null) CommandManager.RequerySuggested -= value; }
        }

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // This form ignores the parameter.
            return _canExecute == null || _canExecute();
        }


        public void Execute(object parameter)
        {
            _execute();
        }

        #endregion
    }
}
