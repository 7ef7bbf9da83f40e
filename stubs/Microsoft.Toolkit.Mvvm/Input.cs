// Stand-in for Microsoft.Toolkit.Mvvm.Input: async commands handed on to CommunityToolkit.Mvvm.
// As in the toolkit these names come from, Execute starts the task and does not rethrow its
// exception on the caller.
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CT = CommunityToolkit.Mvvm.Input;

namespace Microsoft.Toolkit.Mvvm.Input
{
    public interface IAsyncRelayCommand : ICommand
    {
        bool IsRunning { get; }
        Task ExecuteAsync(object parameter);
        void NotifyCanExecuteChanged();
    }

    public interface IAsyncRelayCommand<in T> : IAsyncRelayCommand
    {
        Task ExecuteAsync(T parameter);
    }

    public abstract class AsyncRelayCommandBase : IAsyncRelayCommand
    {
        private protected const CT.AsyncRelayCommandOptions Options = CT.AsyncRelayCommandOptions.FlowExceptionsToTaskScheduler;
        private protected CT.IAsyncRelayCommand inner;

        public event EventHandler CanExecuteChanged
        {
            add => inner.CanExecuteChanged += value;
            remove => inner.CanExecuteChanged -= value;
        }

        public bool IsRunning => inner.IsRunning;
        public bool CanExecute(object parameter) => inner.CanExecute(parameter);
        public void Execute(object parameter) => inner.Execute(parameter);
        public Task ExecuteAsync(object parameter) => inner.ExecuteAsync(parameter);
        public void NotifyCanExecuteChanged() => inner.NotifyCanExecuteChanged();
    }

    public sealed class AsyncRelayCommand : AsyncRelayCommandBase
    {
        public AsyncRelayCommand(Func<Task> execute) => inner = new CT.AsyncRelayCommand(execute, Options);
        public AsyncRelayCommand(Func<CancellationToken, Task> execute) => inner = new CT.AsyncRelayCommand(execute, Options);
        public AsyncRelayCommand(Func<Task> execute, Func<bool> canExecute) => inner = new CT.AsyncRelayCommand(execute, canExecute, Options);
    }

    public sealed class AsyncRelayCommand<T> : AsyncRelayCommandBase, IAsyncRelayCommand<T>
    {
        public AsyncRelayCommand(Func<T, Task> execute) : this(execute, _ => true)
        {
        }

        // As in the toolkit these names come from, a command's argument is unboxed to T (an enum
        // passes for its underlying number), and null never runs a command of a value type.
        public AsyncRelayCommand(Func<T, Task> execute, Predicate<T> canExecute) =>
            inner = new CT.AsyncRelayCommand<object>(p => execute((T)p), p => (p != null || default(T) == null) && canExecute((T)p), Options);

        public Task ExecuteAsync(T parameter) => inner.ExecuteAsync(parameter);
    }
}
