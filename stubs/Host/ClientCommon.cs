// Stand-in for the maker's client common library (PELMEDEX.Client.Common.*): server parameters, threading helpers, clipboard, collections.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using PELMEDEX.Components;

namespace PELMEDEX
{
    // Runs work on the host's main (UI) thread and waits for it. The host sets Dispatcher; without one the work runs on the calling thread.
    public static class MainThreadDispatcher
    {
        public static Dispatcher Dispatcher { get; set; }

        public static void Execute(Action action)
        {
            Guard.ArgumentNotNull(action, "action");

            var dispatcher = Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                // Queued and waited for rather than Invoke, which Mono's WindowsBase does not carry out
                // from another thread; a fault is thrown again on the calling thread, as Invoke does.
                // The event is not disposed: a waiter that is aborted (Call Activity aborts its loader
                // thread) leaves the queued work to set it later on the main thread.
                ExceptionDispatchInfo fault = null;
                var done = new ManualResetEvent(false);
                dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception exception)
                    {
                        fault = ExceptionDispatchInfo.Capture(exception);
                    }
                    finally
                    {
                        done.Set();
                    }
                }));
                done.WaitOne();
                if (fault != null)
                {
                    fault.Throw();
                }
            }
        }

        // Runs the work on the main thread without waiting for it: at once when called there (or
        // without a dispatcher), else queued.
        internal static void BeginExecute(Action action)
        {
            var dispatcher = Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
            }
        }

        public static void Execute<T>(Action<T> action, T argument)
        {
            Guard.ArgumentNotNull(action, "action");

            Execute(() => action(argument));
        }
    }
}

namespace PELMEDEX.Client.Common
{
    // An ObservableCollection that can take several items at once.
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        // Adds the items and raises one Reset notification for them all.
        public void AddRange(IEnumerable<T> items)
        {
            Guard.ArgumentNotNull(items, "items");

            CheckReentrancy();
            foreach (var item in items)
            {
                Items.Add(item);
            }
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}

namespace PELMEDEX.Client.Common.Server
{
    public interface IServerParameters
    {
        string Get(string name);

        event EventHandler<EventArgs<string>> ValueChanged;
    }

    // The server's parameters: whoever plays the server sets their values; a change is reported
    // through ValueChanged with the parameter's name. A parameter the server does not hold reads as empty.
    public class ServerParameters : IServerParameters
    {
        private readonly object _Lock = new object();
        private readonly Dictionary<string, string> _Values = new Dictionary<string, string>();

        public event EventHandler<EventArgs<string>> ValueChanged;

        public string Get(string name)
        {
            lock (_Lock)
            {
                string value;
                return name != null && _Values.TryGetValue(name, out value) ? value : string.Empty;
            }
        }

        // Server side: sets the value and reports the change, if it is one.
        public void Set(string name, string value)
        {
            Guard.ArgumentNotNullOrEmptyString(name, "name");

            lock (_Lock)
            {
                string oldValue;
                if (_Values.TryGetValue(name, out oldValue) && oldValue == value)
                {
                    return;
                }
                _Values[name] = value;
            }

            var handler = ValueChanged;
            if (handler != null)
            {
                handler(this, new EventArgs<string>(name));
            }
        }
    }
}

namespace PELMEDEX.Client.Common.Threading
{
    // Runs work on a worker thread; a fault goes to the exception handler, otherwise the completion callback runs.
    public class AsyncWrapper
    {
        private static readonly AsyncWrapper _Current = new AsyncWrapper();

        public static AsyncWrapper Current
        {
            get { return _Current; }
        }

        public void Execute(Action action, Action completed = null, Action<Exception> exceptionHandler = null)
        {
            Guard.ArgumentNotNull(action, "action");

            // On the thread pool even when called from a task on the UI's scheduler (TaskScheduler.Current).
            Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    var exception = task.Exception.InnerExceptions.Count == 1 ? task.Exception.InnerException : task.Exception;
                    if (exceptionHandler != null)
                    {
                        exceptionHandler(exception);
                    }
                }
                else if (completed != null)
                {
                    completed();
                }
            }, TaskScheduler.Default);
        }
    }
}

namespace PELMEDEX.Client.Common.UI.ClipboardHelper
{
    public static class ClipboardHelper
    {
        public static void SetClipboardText(string text)
        {
            System.Windows.Clipboard.SetText(text ?? string.Empty);
        }
    }
}
