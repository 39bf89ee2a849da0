// Stand-in for the TinyMvvm package (not served): commands that run an action.
using System;
using System.Windows.Input;

namespace TinyMvvm
{
    public class TinyCommand : TinyCommand<object>
    {
        public TinyCommand(Action execute) : base(_ => execute())
        {
        }
    }

    public class TinyCommand<T> : ICommand
    {
        readonly Action<T> execute;

        public TinyCommand(Action<T> execute) => this.execute = execute;

        /// <summary>
        /// Handlers are dropped and CanExecute is always true in this stub, unlike the package's
        /// command, which can take a can-execute check.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute((T)parameter);
    }
}
