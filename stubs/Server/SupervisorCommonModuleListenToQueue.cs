// Stand-in for the maker's listen-to-queue service (PELMEDEX.Supervisor.Common.Module.ListenToQueue): which queue the supervisor listens to, and the queue view contract.
using System;
using PELMEDEX.IceLib.Interactions;

namespace PELMEDEX.Supervisor.Common.Module.ListenToQueue
{
    public interface IQueueViewModel
    {
    }

    public interface IListenToQueueService
    {
        bool CanListenToQueues { get; }

        bool IsListening { get; }

        QueueId Queue { get; }

        bool CanListenToQueue(QueueId queueId);

        void StartListenToQueue(QueueId queueId);

        void StopListenToQueue();
    }

    /// <summary>
    /// Listens to at most one queue at a time. Whether the user may listen to queues at all is
    /// given by the host.
    /// </summary>
    public class ListenToQueueService : IListenToQueueService
    {
        private readonly object _Lock = new object();
        private QueueId _Queue;

        public ListenToQueueService(bool canListenToQueues)
        {
            CanListenToQueues = canListenToQueues;
        }

        public bool CanListenToQueues { get; private set; }

        public bool IsListening
        {
            get
            {
                lock (_Lock)
                {
                    return _Queue != null;
                }
            }
        }

        public QueueId Queue
        {
            get
            {
                lock (_Lock)
                {
                    return _Queue;
                }
            }
        }

        public bool CanListenToQueue(QueueId queueId)
        {
            return CanListenToQueues && queueId != null && queueId.QueueType != QueueType.None && !string.IsNullOrEmpty(queueId.QueueName);
        }

        public void StartListenToQueue(QueueId queueId)
        {
            if (!CanListenToQueue(queueId))
            {
                throw new InvalidOperationException("This queue cannot be listened to.");
            }
            lock (_Lock)
            {
                _Queue = queueId;
            }
        }

        public void StopListenToQueue()
        {
            lock (_Lock)
            {
                _Queue = null;
            }
        }
    }
}
