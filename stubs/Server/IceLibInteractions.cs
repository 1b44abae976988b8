// Stand-in for the maker's server interactions library (PELMEDEX.IceLib.Interactions): queue and interaction types, queue ids, interactions and the queues a session watches.
using System;
using System.Collections.Generic;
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
    /// One interaction on the server, with its attributes. Whoever plays the server sets the
    /// attributes.
    /// </summary>
    public class Interaction
    {
        private readonly object _Lock = new object();
        private readonly Dictionary<string, string> _Attributes = new Dictionary<string, string>();

        public Interaction(string interactionId)
        {
            Guard.ArgumentNotNullOrEmptyString(interactionId, "interactionId");
            InteractionId = interactionId;
        }

        public string InteractionId { get; private set; }

        public void SetAttribute(string name, string value)
        {
            Guard.ArgumentNotNullOrEmptyString(name, "name");
            lock (_Lock)
            {
                _Attributes[name] = value;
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
    }

    /// <summary>
    /// The interactions side of one session: one instance per session.
    /// </summary>
    public class InteractionsManager
    {
        private static readonly ConditionalWeakTable<Session, InteractionsManager> _Instances = new ConditionalWeakTable<Session, InteractionsManager>();

        private InteractionsManager(Session session)
        {
            Session = session;
        }

        public Session Session { get; private set; }

        public static InteractionsManager GetInstance(Session session)
        {
            Guard.ArgumentNotNull(session, "session");
            return _Instances.GetValue(session, s => new InteractionsManager(s));
        }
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
