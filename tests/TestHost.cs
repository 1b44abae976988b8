using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using PELMEDEX.Cafe.Interface.Access;
using PELMEDEX.Cafe.Interface.Application;
using PELMEDEX.Cafe.Interface.Connection;
using PELMEDEX.Cafe.Interface.Content;
using PELMEDEX.Cafe.Interface.Services;
using PELMEDEX.Client.Common.Server;
using PELMEDEX.Components;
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
        public static readonly Session Session = new Session();
        public static readonly TestServerParameters ServerParameters = new TestServerParameters();
        public static readonly ApplicationService ApplicationService = new ApplicationService();
        public static readonly ContentSpaceService ContentSpaceService = new ContentSpaceService();

        static TestHost()
        {
            var container = new ComponentContainer();
            container.Register(Session);
            container.Register<IServerParameters>(ServerParameters);
            container.Register<ICultureService>(new CultureService(CultureInfo.InvariantCulture));
            ComponentContainerLocator.RootComponentContainer = container;
            ServicesManager.Register<IApplicationService>(ApplicationService);
            ServicesManager.Register<IContentSpaceService>(ContentSpaceService);
            ServicesManager.Register(new WorkspaceService());
            ServicesManager.Register<IICSessionService>(new ICSessionService(Session));
            ServicesManager.Register<IAccessService>(new AccessService());

            new ModuleInfo().CreateInitializer().Initialize();
            // The controller registers on a pool thread, the serializers last of all.
            for (int wait = 0; wait < 100 && !Registered<CallActivity_PersistenceModel>(); wait++)
            {
                Thread.Sleep(100);
            }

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
