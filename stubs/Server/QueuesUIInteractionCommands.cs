// Stand-in for the maker's interaction commands (PELMEDEX.Queues.UI.InteractionCommands): commands on the selected interaction, the manager that holds them (its own hand each request to the server stand-in) and the ordered filter that picks the toolbar's.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PELMEDEX.Client.Common.Security;
using PELMEDEX.ResourcesCommon;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.IceLib.Interactions;
using PELMEDEX.Queues.UI.QueueControl;

namespace PELMEDEX.Queues.UI.InteractionCommands
{
    public interface IInteractionCommand : ICommand
    {
        string Id { get; }

        string Header { get; }

        IImageContainer Icon { get; }

        bool IsCheckable { get; }

        bool IsChecked { get; }
    }

    /// <summary>
    /// A command on the selected interaction; it can run while an interaction is selected.
    /// </summary>
    public abstract class InteractionCommand : IInteractionCommand
    {
        private readonly ISelectedInteraction _SelectedInteraction;

        protected InteractionCommand(string id, string header, IImageContainer icon, ISelectedInteraction selectedInteraction)
        {
            Guard.ArgumentNotNull(selectedInteraction, "selectedInteraction");
            Id = id;
            Header = header;
            Icon = icon;
            _SelectedInteraction = selectedInteraction;
            _SelectedInteraction.PropertyChanged += SelectedInteractionPropertyChanged;
        }

        public event EventHandler CanExecuteChanged;

        public string Id { get; private set; }

        public string Header { get; private set; }

        public IImageContainer Icon { get; private set; }

        public bool IsCheckable
        {
            get { return false; }
        }

        public bool IsChecked
        {
            get { return false; }
        }

        public bool CanExecute(object parameter)
        {
            return SelectedQueueInteraction() != null;
        }

        public void Execute(object parameter)
        {
            var queueInteraction = SelectedQueueInteraction();
            if (queueInteraction != null)
            {
                Execute(queueInteraction.Interaction);
            }
        }

        protected abstract void Execute(Interaction interaction);

        protected virtual void OnSelectionChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        // Stops following the selection.
        protected void Detach()
        {
            _SelectedInteraction.PropertyChanged -= SelectedInteractionPropertyChanged;
        }

        private IQueueInteraction SelectedQueueInteraction()
        {
            var queueInteraction = _SelectedInteraction.QueueInteraction;
            return queueInteraction != null && queueInteraction.Interaction != null ? queueInteraction : null;
        }

        private void SelectedInteractionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnSelectionChanged();
        }
    }

    /// <summary>
    /// Holds the interaction commands of a view: its own commands, which hand the selected
    /// interaction to the server, and those added to it. A command added with a right is held only
    /// when the user has that right.
    /// </summary>
    public class InteractionCommandManager : IDisposable
    {
        private static readonly string[] _OwnCommandNames = { "PickUp", "Transfer", "Disconnect", "Join", "Listen", "Coach", "Record", "Pause", "Private" };

        private readonly IUserPermissions _UserPermissions;
        private readonly ObservableCollection<IInteractionCommand> _Commands = new ObservableCollection<IInteractionCommand>();
        private readonly List<ServerInteractionCommand> _OwnCommands;

        public InteractionCommandManager(Session session, ISelectedInteraction selectedInteraction, IUserPermissions userPermissions)
        {
            Guard.ArgumentNotNull(session, "session");
            Guard.ArgumentNotNull(selectedInteraction, "selectedInteraction");
            Guard.ArgumentNotNull(userPermissions, "userPermissions");
            Session = session;
            SelectedInteraction = selectedInteraction;
            _UserPermissions = userPermissions;
            Commands = new ReadOnlyObservableCollection<IInteractionCommand>(_Commands);
            var interactionsManager = InteractionsManager.GetInstance(session);
            _OwnCommands = _OwnCommandNames.Select(name => new ServerInteractionCommand(name, selectedInteraction, interactionsManager)).ToList();
            _OwnCommands.ForEach(_Commands.Add);
        }

        public Session Session { get; private set; }

        public ISelectedInteraction SelectedInteraction { get; private set; }

        public ReadOnlyObservableCollection<IInteractionCommand> Commands { get; private set; }

        public bool IsSupervisor { get; set; }

        public void AddCommand(IInteractionCommand command)
        {
            Guard.ArgumentNotNull(command, "command");
            _Commands.Add(command);
        }

        public void AddCommand(IInteractionCommand command, string requiredRight)
        {
            Guard.ArgumentNotNull(command, "command");
            if (_UserPermissions.HasRight(requiredRight))
            {
                _Commands.Add(command);
            }
        }

        public void Dispose()
        {
            _Commands.Clear();
            _OwnCommands.ForEach(command => command.Dispose());
        }

        // One of the manager's own commands: it hands its id and the selected interaction to the server.
        private sealed class ServerInteractionCommand : InteractionCommand, IDisposable
        {
            private readonly InteractionsManager _InteractionsManager;

            public ServerInteractionCommand(string name, ISelectedInteraction selectedInteraction, InteractionsManager interactionsManager)
                : base("PELMEDEX.InteractionCommand." + name, name, new IImageContainer(name), selectedInteraction)
            {
                _InteractionsManager = interactionsManager;
            }

            public void Dispose()
            {
                Detach();
            }

            protected override void Execute(Interaction interaction)
            {
                _InteractionsManager.RequestInteractionCommand(Id, interaction);
            }
        }
    }

    /// <summary>
    /// Picks, from the available commands, those with the desired ids, in the desired order. An
    /// empty id marks a separator, kept only between two commands.
    /// </summary>
    public class InteractionCommandsOrderedFilter
    {
        private readonly ObservableCollection<IInteractionCommand> _FilteredCommands = new ObservableCollection<IInteractionCommand>();
        private IEnumerable<IInteractionCommand> _AvailableCommands;
        private IList<string> _DesiredCommands;

        public IEnumerable<IInteractionCommand> AvailableCommands
        {
            get { return _AvailableCommands; }
            set
            {
                var oldCollection = _AvailableCommands as INotifyCollectionChanged;
                if (oldCollection != null)
                {
                    oldCollection.CollectionChanged -= AvailableCommandsCollectionChanged;
                }
                _AvailableCommands = value;
                var newCollection = _AvailableCommands as INotifyCollectionChanged;
                if (newCollection != null)
                {
                    newCollection.CollectionChanged += AvailableCommandsCollectionChanged;
                }
                Refresh();
            }
        }

        public IList<string> DesiredCommands
        {
            get { return _DesiredCommands; }
            set
            {
                _DesiredCommands = value;
                Refresh();
            }
        }

        public ObservableCollection<IInteractionCommand> FilteredCommands
        {
            get { return _FilteredCommands; }
        }

        private void AvailableCommandsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Refresh();
        }

        private void Refresh()
        {
            _FilteredCommands.Clear();
            if (_AvailableCommands == null || _DesiredCommands == null)
            {
                return;
            }
            var available = _AvailableCommands.ToList();
            var separatorPending = false;
            foreach (var id in _DesiredCommands)
            {
                if (string.IsNullOrEmpty(id))
                {
                    separatorPending = _FilteredCommands.Count > 0;
                    continue;
                }
                var command = available.FirstOrDefault(c => c.Id == id);
                if (command == null)
                {
                    continue;
                }
                if (separatorPending)
                {
                    _FilteredCommands.Add(new SeparatorCommand());
                    separatorPending = false;
                }
                _FilteredCommands.Add(command);
            }
        }

        private sealed class SeparatorCommand : IInteractionCommand
        {
            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public string Id
            {
                get { return string.Empty; }
            }

            public string Header
            {
                get { return null; }
            }

            public IImageContainer Icon
            {
                get { return null; }
            }

            public bool IsCheckable
            {
                get { return false; }
            }

            public bool IsChecked
            {
                get { return false; }
            }

            public bool CanExecute(object parameter)
            {
                return false;
            }

            public void Execute(object parameter)
            {
            }
        }
    }
}
