using System;
using System.Collections.Generic;
using System.Globalization;
using PELMEDEX.Cafe.Interface.Application;
using PELMEDEX.Cafe.Interface.Content;
using PELMEDEX.Cafe.Interface.Services;
using PELMEDEX.Client.Common.Security;
using PELMEDEX.Client.Common.Server;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using PELMEDEX.Supervisor.SystemStats.Module.CallActivityView;
using Xunit;

// The module keeps its state in statics (the root container, the initializer, the caches), so the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELMEDEX.Supervisor.SystemStats.Module.Tests
{
    /// <summary>
    /// The host, set up once for the whole run: its services and the module, started as the host
    /// starts it.
    /// </summary>
    internal static class TestHost
    {
        public static readonly HostServices Host = new HostServices(CultureInfo.InvariantCulture, new UserPermissions(new string[0], new string[0], false), false);
        public static readonly Session Session = Host.Session;
        public static readonly ServerParameters ServerParameters = Host.ServerParameters;
        public static readonly ApplicationService ApplicationService = Host.ApplicationService;
        public static readonly ContentSpaceService ContentSpaceService = Host.ContentSpaceService;

        static TestHost()
        {
            // Connected, as the example's host is, so that only the refused licence keeps the views
            // unavailable.
            Session.SetConnectionState(ConnectionState.Up, "test");
            new ModuleInfo().CreateInitializer().Initialize();
            // The controller registers on a pool thread, the serializers last of all.
            Host.RunUntil(Registered<CallActivity_PersistenceModel>, TimeSpan.FromSeconds(10));

            // The module prepares its data model once the statistics initializer turns ready. Its
            // drill-down factory is WPF, which does not load here; the composed statistics, set
            // up before it, are in place all the same.
            try
            {
                Initializer.SetInitializerState(new InitializerState(true, true));
            }
            catch (TypeLoadException)
            {
            }
        }

        public static void Start()
        {
        }

        public static bool Registered<T>() where T : new()
        {
            try
            {
                new T().SerializeType();
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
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
}
