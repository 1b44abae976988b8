using System;
using System.Collections.Generic;
using PELMEDEX.Client.Common.Server;
using PELMEDEX.Components;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using PELMEDEX.Supervisor.SystemStats.Module.QueuesView;
using PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView;
using PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView;
using PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView;
using Xunit;

// The module keeps its state in statics (the root container, the initializer, the caches), so the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELMEDEX.Supervisor.SystemStats.Module.Tests
{
    /// <summary>
    /// The host, set up once for the whole run.
    /// </summary>
    internal static class TestHost
    {
        public static readonly Session Session = new Session();
        public static readonly TestServerParameters ServerParameters = new TestServerParameters();

        static TestHost()
        {
            var container = new ComponentContainer();
            container.Register(Session);
            container.Register<IServerParameters>(ServerParameters);
            ComponentContainerLocator.RootComponentContainer = container;

            // The serializers of the saved view states, as the module registers them.
            SerializerMap.Populate(() => new Serializer<LicenseStatistics_PersistenceModel>(new LicenseStatistics_PersistenceModelSerializer()));
            SerializerMap.Populate(() => new Serializer<Queues_PersistenceModel>(new Queues_PersistenceModelSerializer()));
            SerializerMap.Populate(() => new Serializer<SessionManager_PersistenceModel>(new SessionManager_PersistenceModelSerializer()));
            SerializerMap.Populate(() => new Serializer<SystemStatisticsGraph_PersistenceModel>(new SystemStatisticsGraph_PersistenceModelSerializer()));
            SerializerMap.Populate(() => new Serializer<SystemStatistics_PersistenceModel>(new SystemStatistics_PersistenceModelSerializer()));
        }

        public static void Start()
        {
        }

        /// <summary>
        /// Saves the model and reads it back, as a view model hands it to the serializer map.
        /// </summary>
        public static T SaveAndRestore<T>(T model)
        {
            var serializedData = new List<SerializedType> { SerializerMap.SerializeType(model) };
            return SerializerMap.DeserializeType<T>(serializedData);
        }
    }

    /// <summary>
    /// Server parameters whose values a test sets without the change event, and whose event a test
    /// raises when it wants.
    /// </summary>
    internal class TestServerParameters : IServerParameters
    {
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public event EventHandler<EventArgs<string>> ValueChanged;

        public string Get(string name)
        {
            string value;
            return Values.TryGetValue(name, out value) ? value : string.Empty;
        }

        public void RaiseValueChanged(string name)
        {
            var handler = ValueChanged;
            if (handler != null)
            {
                handler(this, new EventArgs<string>(name));
            }
        }
    }
}
