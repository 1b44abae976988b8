// Stand-in for the maker's client common library (PELMEDEX.Client.Common.*): server parameters, threading helpers, clipboard, collections.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Threading;
using PELMEDEX.Components;

namespace PELMEDEX
{
    // Runs work on the host's main (UI) thread. The host sets Dispatcher; without one the work runs on the calling thread.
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
                dispatcher.Invoke(DispatcherPriority.Normal, action);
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

            Task.Factory.StartNew(action).ContinueWith(task =>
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
