// Stand-in for the maker's server connection library (PELMEDEX.IceLib.Connection): the session, its connection state and the event that reports a change of it.
using System;
using System.Globalization;

namespace PELMEDEX.IceLib.Connection
{
    public enum ConnectionState
    {
        Down,
        Up
    }

    public class ConnectionStateChangedEventArgs : EventArgs
    {
        public ConnectionStateChangedEventArgs(ConnectionState state, string reason)
        {
            State = state;
            Reason = reason;
        }

        public ConnectionState State { get; private set; }

        public string Reason { get; private set; }
    }

    /// <summary>
    /// The session with the server. It starts Down; the host (or a test) playing the server sets
    /// the state with SetConnectionState, which raises ConnectionStateChanged when it changes.
    /// </summary>
    public class Session
    {
        private static readonly string[] _UtcFormats =
            {
                "yyyyMMddHHmmssK", "yyyyMMdd'T'HHmmssZ", "yyyyMMdd'T'HHmmss'.'FFFFFFFK", "yyyyMMddHHmmss'.'FFFFFFFK"
            };

        private readonly object _Lock = new object();
        private ConnectionState _ConnectionState = ConnectionState.Down;

        public ConnectionState ConnectionState
        {
            get
            {
                lock (_Lock)
                {
                    return _ConnectionState;
                }
            }
        }

        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        public void SetConnectionState(ConnectionState state, string reason)
        {
            lock (_Lock)
            {
                if (_ConnectionState == state)
                {
                    return;
                }
                _ConnectionState = state;
            }

            var handler = ConnectionStateChanged;
            if (handler != null)
            {
                handler(this, new ConnectionStateChangedEventArgs(state, reason));
            }
        }

        /// <summary>
        /// Reads a server timestamp in one of the UTC formats and gives it in local time.
        /// </summary>
        public DateTime UtcStringToLocalTime(string utcString)
        {
            var utc = DateTime.ParseExact(utcString, _UtcFormats, CultureInfo.InvariantCulture,
                                          DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
            return DateTime.SpecifyKind(utc, DateTimeKind.Utc).ToLocalTime();
        }
    }

    public class SessionDisconnectedException : Exception
    {
        public SessionDisconnectedException(string message)
            : base(message)
        {
        }
    }
}
