// The host's part: sets up the stand-in host services and server, then starts the module as the
// supervisor host does and prints what the host holds afterwards.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using PELMEDEX.Cafe.Interface.Access;
using PELMEDEX.Cafe.Interface.Application;
using PELMEDEX.Cafe.Interface.Connection;
using PELMEDEX.Cafe.Interface.Content;
using PELMEDEX.Cafe.Interface.Services;
using PELMEDEX.Components;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.Supervisor.SystemStats.Module;

namespace PELMEDEX.Supervisor.SystemStats.Module.Example
{
    internal static class Program
    {
        private static int Main()
        {
            // The server: a session that is connected.
            var session = new Session();
            session.SetConnectionState(ConnectionState.Up, "example");

            // The host's services.
            var container = new ComponentContainer();
            container.Register(session);
            container.Register<ICultureService>(new CultureService(CultureInfo.GetCultureInfo("en-US")));
            ComponentContainerLocator.RootComponentContainer = container;
            var applicationService = new ApplicationService();
            var contentSpaceService = new ContentSpaceService();
            ServicesManager.Register<IApplicationService>(applicationService);
            ServicesManager.Register<IContentSpaceService>(contentSpaceService);
            ServicesManager.Register(new WorkspaceService());
            ServicesManager.Register<IICSessionService>(new ICSessionService(session));
            ServicesManager.Register<IAccessService>(new AccessService());

            var moduleInfo = new ModuleInfo();
            Console.WriteLine("Module: {0}", moduleInfo.Title);
            moduleInfo.CreateInitializer().Initialize();

            // The controller registers on a pool thread; the host sees the views once it is done.
            for (int wait = 0; wait < 100 && contentSpaceService.RegisteredViews.Count() < 6; wait++)
            {
                Thread.Sleep(100);
            }

            foreach (var module in applicationService.RegisteredModules)
            {
                Console.WriteLine("Registered module {0}: {1}", module.Id, module.Name);
            }
            foreach (var category in contentSpaceService.RegisteredCategories)
            {
                Console.WriteLine("Registered category {0}: {1}", category.Id, category.Name);
            }
            foreach (var view in contentSpaceService.RegisteredViews)
            {
                Console.WriteLine("View {0}: {1} ({2})", view.Id, view.Name, view.IsAvailable ? "available" : "unavailable");
            }
            return contentSpaceService.RegisteredViews.Count() == 6 ? 0 : 1;
        }
    }
}
