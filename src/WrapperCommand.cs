using System;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    /// <summary>
    /// Wrapper command
    /// This class acts like a command while it pipes the execution of another concrete
    /// implementation if we fulfil an additional condition
    /// </summary>
    public class WrapperCommand : ICommand, IDisposable
    {
        /// <summary>
        /// Defaults to false, so a new wrapper cannot execute until AdditionalCondition is set to
        /// true.
        /// </summary>
        private bool _additionalCondition;
        private WeakReference _baseCommand;

        /// <summary>
        /// Constructor for the wrapper command.
        /// </summary>
        /// <param name="baseCommand">The base command that the wrapper will pass through</param>
        public WrapperCommand(ICommand baseCommand)
        {
            if (baseCommand == null)
            {
                throw new NullReferenceException("baseCommand");
            }
            // The base command's CanExecuteChanged is re-raised as the wrapper's own, so bound
            // controls query again. The base holds this subscription strongly, while the wrapper
            // holds the base only weakly.
            baseCommand.CanExecuteChanged += BaseCommandCanExecuteChanged;
            // Once the base command is collected, CanExecute returns false and Execute does
            // nothing.
            _baseCommand = new WeakReference(baseCommand);
        }

        /// <summary>
        /// The destructor will dispose the wrapper command
        /// </summary>
        ~WrapperCommand()
        {
            // We are in a destructor waiting for the GC to kill the the object..
            Dispose(false);
        }

        private void BaseCommandCanExecuteChanged(object sender, EventArgs e)
        {
            OnCanExecuteChanged();
        }

        /// <summary>
        /// A boolean indicating if the additional conditions are fulfilled
        /// </summary>
        public bool AdditionalCondition
        {
            get { return _additionalCondition; }
            set
            {
                // The event is raised only on a real change.
                if (_additionalCondition != value)
                {
                    _additionalCondition = value;
                    OnCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Returns true if the command can execute otherwise returns false
        /// </summary>
        /// <param name="parameter">The WrapperCommand is bound to a user interface, with the property
        /// CommandParameter describing what we want to pass to our Command.CanExecute() and 
        /// Command.Execute() methods</param>
        /// <returns>true if the command can execute otherwise returns false</returns>
        public bool CanExecute(object parameter)
        {
            // Target is read once into a local, so the null check and the call see the same
            // object.
            var command = _baseCommand != null && _baseCommand.IsAlive ? (ICommand)_baseCommand.Target : null;
            return command != null && AdditionalCondition && command.CanExecute(parameter);
        }

        /// <summary>
        /// Call this method when our additional condition change
        /// to fire the event CanExecuteChanged
        /// </summary>
        public void OnCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// This event is fired when CanExecute should be reevaluated
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// This function uses the base command for its implementation
        /// but adds an additional condition that has to be fullfilled to
        /// pipe the execution
        /// </summary>
        /// <param name="parameter">The WrapperCommand is bound to a user interface, with the property
        /// CommandParameter describing what we want to pass to our Command.CanExecute() and 
        /// Command.Execute() methods</param>
        public void Execute(object parameter)
        {
            var command = _baseCommand != null && _baseCommand.IsAlive ? (ICommand)_baseCommand.Target : null;
            // CanExecute checks the condition and the base's CanExecute again, so Execute never
            // runs a command the UI would show as disabled.
            if (command != null && AdditionalCondition && CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        /// <summary>
        /// Diposes the WrapperCommand
        /// </summary>
        public void Dispose()
        {
            // Dispose of our wrapped elements, don't wait for destructor
            Dispose(true);
        }

        /// <summary>
        /// The dispose function
        /// </summary>
        /// <param name="disposing">specifies if we are disposing from a destructor
        /// or an explicit dispose call</param>
        protected void Dispose(bool disposing)
        {
            // A null _baseCommand marks the wrapper as disposed, and a second call returns here.
            if (_baseCommand == null)
            {
                return;
            }
            // Detaching is only possible while the base is alive. Once it is collected there is
            // nothing left to unsubscribe from.
            var command = _baseCommand.IsAlive ? (ICommand)_baseCommand.Target : null;
            if (command != null)
            {
                command.CanExecuteChanged -= BaseCommandCanExecuteChanged;
            }
            _baseCommand = null;
        }
    }
}
