// Stand-in for the outside ShellToolkit assembly: the command that CollapsableGridSplitter builds.
namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A command that runs an action while a condition holds. WPF asks it again whenever the
    /// CommandManager suggests a requery, so bound controls follow the layout.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return this.canExecute();
        }

        public void Execute(object parameter)
        {
            this.execute();
        }
    }
}
