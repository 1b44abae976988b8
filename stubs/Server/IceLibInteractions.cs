// Stand-in for the maker's server interactions library (PELMEDEX.IceLib.Interactions): queue and interaction types, queue ids, interactions, the interactions each queue holds, whether it is suspended, the queues a session watches, and the interaction commands that clients ask of the server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using PELMEDEX.IceLib.Connection;

namespace PELMEDEX.IceLib.Interactions
{
    public enum QueueType
    {
        None,
        Line,
        Station,
        User,
        Workgroup
    }

    public enum InteractionType
    {
        All,
        Call,
        Callback,
        Chat,
        Email,
        Generic,
        Workflow
    }

    /// <summary>
    /// Names one queue: its type and its name. Two ids are equal when both parts are equal.
    /// </summary>
    public sealed class QueueId : IEquatable<QueueId>
    {
        public QueueId(QueueType queueType, string queueName)
        {
            QueueType = queueType;
            QueueName = queueName;
        }

        public QueueType QueueType { get; private set; }

        public string QueueName { get; private set; }

        public bool Equals(QueueId other)
        {
            return other != null && QueueType == other.QueueType && string.Equals(QueueName, other.QueueName, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as QueueId);
        }

        public override int GetHashCode()
        {
            return ((int)QueueType * 397) ^ (QueueName == null ? 0 : QueueName.GetHashCode());
        }

        public override string ToString()
        {
            return QueueType + ":" + QueueName;
        }
    }

    /// <summary>
    /// One interaction on the server: its type, whether it is disconnected, and its attributes.
    /// Whoever plays the server sets them; Changed reports each change.
    /// </summary>
    public class Interaction
    {
        private readonly object _Lock = new object();
        private readonly Dictionary<string, string> _Attributes = new Dictionary<string, string>();
        private bool _IsDisconnected;

        public Interaction(string interactionId, InteractionType interactionType)
        {
            Guard.ArgumentNotNullOrEmptyString(interactionId, "interactionId");
            InteractionId = interactionId;
            InteractionType = interactionType;
        }

        public event EventHandler Changed;

        public string InteractionId { get; private set; }

        public InteractionType InteractionType { get; private set; }

        public bool IsDisconnected
        {
            get { return _IsDisconnected; }
            set
            {
                if (value == _IsDisconnected)
                {
                    return;
                }
                _IsDisconnected = value;
                OnChanged();
            }
        }

        public void SetAttribute(string name, string value)
        {
            Guard.ArgumentNotNullOrEmptyString(name, "name");
            lock (_Lock)
            {
                _Attributes[name] = value;
            }
            OnChanged();
        }

        // The attributes the server set, by name.
        public IList<KeyValuePair<string, string>> GetAttributes()
        {
            lock (_Lock)
            {
                return _Attributes.OrderBy(attribute => attribute.Key, StringComparer.Ordinal).ToList();
            }
        }

        // An attribute the interaction does not have reads as an empty string.
        public string GetAttribute(string name)
        {
            lock (_Lock)
            {
                string value;
                return name != null && _Attributes.TryGetValue(name, out value) ? value ?? string.Empty : string.Empty;
            }
        }

        private void OnChanged()
        {
            var handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The interactions side of one session, one instance per session: it holds the interactions
    /// of each queue and which queues are suspended.
    /// </summary>
    public class InteractionsManager
    {
        private static readonly ConditionalWeakTable<Session, InteractionsManager> _Instances = new ConditionalWeakTable<Session, InteractionsManager>();
        private readonly object _Lock = new object();
        private readonly Dictionary<QueueId, List<Interaction>> _QueueInteractions = new Dictionary<QueueId, List<Interaction>>();
        private readonly HashSet<QueueId> _SuspendedQueues = new HashSet<QueueId>();

        private InteractionsManager(Session session)
        {
            Session = session;
        }

        // Raised when whoever plays the server sets the interactions of a queue.
        public event EventHandler QueueInteractionsChanged;

        public Session Session { get; private set; }

        // Set by whoever plays the server: the interactions now in the queue, in their order.
        public void SetQueueInteractions(QueueId queueId, IEnumerable<Interaction> interactions)
        {
            Guard.ArgumentNotNull(queueId, "queueId");
            lock (_Lock)
            {
                _QueueInteractions[queueId] = (interactions ?? Enumerable.Empty<Interaction>()).ToList();
            }
            var handler = QueueInteractionsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        // Raised when whoever plays the server suspends or resumes a queue.
        public event EventHandler QueueSuspendedChanged;

        // Set by whoever plays the server: the queue is suspended (true) or resumed (false).
        public void SetQueueSuspended(QueueId queueId, bool isSuspended)
        {
            Guard.ArgumentNotNull(queueId, "queueId");
            lock (_Lock)
            {
                if (isSuspended ? !_SuspendedQueues.Add(queueId) : !_SuspendedQueues.Remove(queueId))
                {
                    return;
                }
            }
            var handler = QueueSuspendedChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        // Raised when a client asks the server to carry out an interaction command; whoever plays
        // the server handles it.
        public event EventHandler<InteractionCommandRequestedEventArgs> InteractionCommandRequested;

        // A client's request: the command's id and the interaction it acts on.
        internal void RequestInteractionCommand(string commandId, Interaction interaction)
        {
            var handler = InteractionCommandRequested;
            if (handler != null)
            {
                handler(this, new InteractionCommandRequestedEventArgs(commandId, interaction));
            }
        }

        public bool IsQueueSuspended(QueueId queueId)
        {
            lock (_Lock)
            {
                return queueId != null && _SuspendedQueues.Contains(queueId);
            }
        }

        // The interactions in the queue; none until the server sets them.
        public IList<Interaction> GetQueueInteractions(QueueId queueId)
        {
            lock (_Lock)
            {
                List<Interaction> interactions;
                return queueId != null && _QueueInteractions.TryGetValue(queueId, out interactions)
                    ? interactions.ToList()
                    : new List<Interaction>();
            }
        }

        public static InteractionsManager GetInstance(Session session)
        {
            Guard.ArgumentNotNull(session, "session");
            return _Instances.GetValue(session, s => new InteractionsManager(s));
        }
    }

    // An interaction command that a client asks the server to carry out.
    public class InteractionCommandRequestedEventArgs : EventArgs
    {
        public InteractionCommandRequestedEventArgs(string commandId, Interaction interaction)
        {
            CommandId = commandId;
            Interaction = interaction;
        }

        public string CommandId { get; private set; }

        public Interaction Interaction { get; private set; }
    }

    /// <summary>
    /// One queue of the server, reached through the interactions manager of a session.
    /// </summary>
    public class InteractionQueue
    {
        public InteractionQueue(InteractionsManager interactionsManager, QueueId queueId)
        {
            Guard.ArgumentNotNull(interactionsManager, "interactionsManager");
            Guard.ArgumentNotNull(queueId, "queueId");
            InteractionsManager = interactionsManager;
            QueueId = queueId;
        }

        public InteractionsManager InteractionsManager { get; private set; }

        public QueueId QueueId { get; private set; }
    }
}
