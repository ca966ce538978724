using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Lanvolia.WcfClient.Plugins.Eplan2
{
    /// <summary>
    /// A command of the add-in's views, kept by name: When gives the condition it can run on, Do what it does;
    /// Update(name) tells the views to ask the condition again.
    /// </summary>
    public class Command : ICommand
    {
        /// <summary>
        /// Shared by all views and keyed by name. Both Static and Update lock it before access.
        /// </summary>
        private static readonly Dictionary<string, Command> Commands = new Dictionary<string, Command>();
        private Func<bool> _canExecute;
        private Action _execute;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Always returns the one instance kept for the name, creating it on first use. Later
        /// When/Do calls replace the condition and action that were set before.
        /// </summary>
        public static Command Static(string name)
        {
            lock (Commands)
            {
                if (!Commands.TryGetValue(name, out var command))
                {
                    Commands[name] = command = new Command();
                }
                return command;
            }
        }

        public static void Update(string name)
        {
            Command command;
            lock (Commands)
            {
                Commands.TryGetValue(name, out command);
            }
            // Raised outside the lock. An unknown name or no subscriber does nothing.
            command?.CanExecuteChanged?.Invoke(command, EventArgs.Empty);
        }

        public Command When(Func<bool> canExecute)
        {
            _canExecute = canExecute;
            return this;
        }

        public Command Do(Action execute)
        {
            _execute = execute;
            return this;
        }

        /// <summary>
        /// Without a condition the command is always enabled. Without an action, Execute does
        /// nothing.
        /// </summary>
        public bool CanExecute(object parameter) => _canExecute?.Invoke() ?? true;

        public void Execute(object parameter) => _execute?.Invoke();
    }
}
