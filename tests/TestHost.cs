using System;
using System.Collections.Generic;
using PELMEDEX.Client.Common.Server;
using PELMEDEX.Components;
using PELMEDEX.IceLib.Connection;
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
        }

        public static void Start()
        {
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
