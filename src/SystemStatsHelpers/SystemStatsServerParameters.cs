/*
 * Keeps a process-wide, lazily created cache of server parameter strings, so the System Graph
 * statistic limit can be read without asking the server each time. The public static property goes
 * through the singleton Instance. The singleton's constructor subscribes to
 * IServerParameters.ValueChanged, and that handler evicts the changed name so the next read
 * fetches it again. Creating the instance, reading the cache and evicting entries all share one
 * lock.
 */
using PELMEDEX.Client.Common.Server;
using PELMEDEX.Components;
using System;
using System.Collections.Generic;

namespace PELMEDEX.Supervisor.SystemStats.Module.SystemStatsHelpers
{
    /// <summary>
    /// A simple class that will provide a cached copy of a series of server parameters. This is needed so that we 
    /// don't have to call out to the CallServerProxy everytime we need a number which wants to change System Graph stat counts.
    /// </summary>
    internal class SystemStatsServerParameters
    {
        #region Static
        private static object _lock = new object();
        private static SystemStatsServerParameters _instance;
        #endregion

        #region Private Members
        /// <summary>
        /// Holds the raw server text for each parameter name, including text that does not parse. A
        /// bad value therefore keeps returning the default until a change event for that name
        /// evicts it.
        /// </summary>
        private Dictionary<string, string> _ServerParameterCache = new Dictionary<string, string>();
        #endregion

        #region Private Constructor
        private SystemStatsServerParameters()
        {
            IServerParameters serverParameters;
            // If no IServerParameters is registered when the instance is built, no handler is
            // attached, and cached values are never evicted for the life of the process.
            if (ComponentContainerLocator.RootComponentContainer.TryResolve<IServerParameters>(out serverParameters))
            {
                serverParameters.ValueChanged += new EventHandler<EventArgs<string>>(ServerParameterValueChanged);
            }
        }
        #endregion

        #region Public Properties
        public static int MaximumStatisticsInSystemGraphView
        {
            get
            {
                return Instance.GetIntServerParameter("MaximumStatisticsInSystemGraphView", MyConstants.MaximumStatisticsInSystemGraphView);
            }
        }
        #endregion

        #region Private Properties
        private static SystemStatsServerParameters Instance
        {
            get
            {
                // The outer check skips locking once the instance exists. The inner check stops
                // two threads that both saw null from building two instances.
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new SystemStatsServerParameters();
                        }
                    }
                }

                return _instance;
            }
        }
        #endregion

        #region Private Helpers
        /// <summary>
        /// The event carries only the parameter name. Dropping the entry is enough, because
        /// GetIntServerParameter refills it from the server on the next read.
        /// </summary>
        private void ServerParameterValueChanged(object sender, EventArgs<string> e)
        {
            lock (_lock)
            {
                if (_ServerParameterCache.ContainsKey(e.Data))
                {
                    _ServerParameterCache.Remove(e.Data);
                }
            }
        }
        private int GetIntServerParameter(string serverParameterName, int defaultValue)
        {
            lock (_lock)
            {
                string serverValue;

                if (!_ServerParameterCache.TryGetValue(serverParameterName, out serverValue))
                {
                    // The fetch happens while the lock is held, so readers of any parameter and
                    // the change handler wait for this server call.
                    serverValue = GetServerParameterFromServer(serverParameterName);
                    _ServerParameterCache.Add(serverParameterName, serverValue);
                }

                try
                {
                    // For example, "25" gives 25. Text like "abc", or the empty string
                    // GetServerParameterFromServer returns when no service resolves, throws here,
                    // and the caller's default is returned.
                    return Convert.ToInt32(serverValue);
                }
                catch (Exception)
                {
                    // It's ok if this fails, just fall back on the passed in default value.
                    return defaultValue;
                }
            }
        }

        private string GetServerParameterFromServer(string serverParameterName)
        {
            IServerParameters serverParameters;
            if (ComponentContainerLocator.RootComponentContainer.TryResolve<IServerParameters>(out serverParameters))
            {
                return serverParameters.Get(serverParameterName);
            }

            return string.Empty;
        }
        #endregion
    }
}
