// Stand-in for the host's core services (PELMEDEX.Cafe.Interface, .Services, .Application, .Modules, .Commands, .Connection, PELMEDEX.Cafe.Library.Modules): service registry, tracing set-up, module registry, culture and session services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using PELMEDEX.Cafe.Interface.Application;
using PELMEDEX.Cafe.Interface.Modules;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.ResourcesCommon;

namespace PELMEDEX.Cafe.Interface
{
    public static class CafeTracing
    {
        private static readonly object _Lock = new object();

        public static bool IsInitialized { get; private set; }

        public static void Init()
        {
            lock (_Lock)
            {
                if (!IsInitialized)
                {
                    I3Trace.initialize_topic("Cafe");
                    IsInitialized = true;
                }
            }
        }
    }

    // A rule applied to a registered view or a view's content: while it does not hold, the target is unavailable.
    public interface IViewBehavior
    {
        bool IsViewAvailable { get; }
    }
}

namespace PELMEDEX.Cafe.Interface.Services
{
    // The host's service registry; Get gives null for a service that was never registered.
    public static class ServicesManager
    {
        private static readonly object _Lock = new object();
        private static readonly Dictionary<Type, object> _Services = new Dictionary<Type, object>();

        public static void Register<T>(T service) where T : class
        {
            lock (_Lock)
            {
                _Services[typeof(T)] = service;
            }
        }

        public static T Get<T>() where T : class
        {
            lock (_Lock)
            {
                object service;
                return _Services.TryGetValue(typeof(T), out service) ? (T)service : null;
            }
        }
    }
}

namespace PELMEDEX.Cafe.Interface.Application
{
    public interface ICafeModule
    {
        string Id { get; }

        string Name { get; }

        string ToolTip { get; }
    }

    public interface IApplicationService
    {
        ModuleRegistry RegisteredModules { get; }
    }

    public interface ICultureService
    {
        CultureInfo ApplicationUICulture { get; }
    }

    public class ApplicationService : IApplicationService
    {
        private readonly ModuleRegistry _RegisteredModules = new ModuleRegistry();

        public ModuleRegistry RegisteredModules
        {
            get { return _RegisteredModules; }
        }
    }

    public class CultureService : ICultureService
    {
        public CultureService(CultureInfo applicationUICulture)
        {
            ApplicationUICulture = applicationUICulture;
        }

        public CultureInfo ApplicationUICulture { get; private set; }
    }

    // The modules registered with the host, by id.
    public class ModuleRegistry : IEnumerable<ICafeModule>
    {
        private readonly object _Lock = new object();
        private readonly List<ICafeModule> _Modules = new List<ICafeModule>();

        public ICafeModule this[string id]
        {
            get
            {
                lock (_Lock)
                {
                    var module = _Modules.Find(m => m.Id == id);
                    if (module == null)
                    {
                        throw new KeyNotFoundException("No module is registered with id " + id + ".");
                    }
                    return module;
                }
            }
        }

        public ICafeModule Register(string id, string name, string toolTip, IImageContainer icon)
        {
            Guard.ArgumentNotNullOrEmptyString(id, "id");

            lock (_Lock)
            {
                if (_Modules.Exists(m => m.Id == id))
                {
                    throw new InvalidOperationException("A module is already registered with id " + id + ".");
                }
                var module = new CafeModule(id, name, toolTip, icon);
                _Modules.Add(module);
                return module;
            }
        }

        public IEnumerator<ICafeModule> GetEnumerator()
        {
            lock (_Lock)
            {
                return new List<ICafeModule>(_Modules).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private sealed class CafeModule : ICafeModule
        {
            public CafeModule(string id, string name, string toolTip, IImageContainer icon)
            {
                Id = id;
                Name = name;
                ToolTip = toolTip;
            }

            public string Id { get; private set; }

            public string Name { get; private set; }

            public string ToolTip { get; private set; }
        }
    }
}

namespace PELMEDEX.Cafe.Interface.Modules
{
    public interface ICafeModuleInitializer
    {
        void Initialize();
    }
}

namespace PELMEDEX.Cafe.Library.Modules
{
    // Describes a module to the host, which creates the module's initializer from it.
    public class CafeModuleInfo<TInitializer> where TInitializer : ICafeModuleInitializer, new()
    {
        public CafeModuleInfo(string title, string description, IImageContainer icon)
        {
            Title = title;
            Description = description;
            Icon = icon;
        }

        public string Title { get; private set; }

        public string Description { get; private set; }

        public IImageContainer Icon { get; private set; }

        public TInitializer CreateInitializer()
        {
            return new TInitializer();
        }
    }
}

namespace PELMEDEX.Cafe.Interface.Commands
{
    // The host's command manager; the module only fetches it.
    public interface ICommandManagerService
    {
    }
}

namespace PELMEDEX.Cafe.Interface.Connection
{
    using PELMEDEX.Cafe.Interface;
    using PELMEDEX.Cafe.Interface.Services;

    public interface IICSessionService
    {
        Session Session { get; }
    }

    public class ICSessionService : IICSessionService
    {
        public ICSessionService(Session session)
        {
            Session = session;
        }

        public Session Session { get; private set; }
    }

    public static class ConnectionBehaviors
    {
        public static IViewBehavior RegisteredViewUnavailableWhenDisconnected()
        {
            return new ConnectedBehavior();
        }

        public static IViewBehavior ContentUnavailableWhenDisconnected()
        {
            return new ConnectedBehavior();
        }

        // Holds while the host's session (IICSessionService) is up.
        private sealed class ConnectedBehavior : IViewBehavior
        {
            public bool IsViewAvailable
            {
                get
                {
                    var sessionService = ServicesManager.Get<IICSessionService>();
                    return sessionService != null && sessionService.Session != null && sessionService.Session.ConnectionState == ConnectionState.Up;
                }
            }
        }
    }
}
