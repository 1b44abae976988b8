// The host's part: sets up the stand-in host services and server, then starts the module as the
// supervisor host does and prints what the host holds afterwards.
using System;
using System.Globalization;
using System.Linq;
using PELMEDEX.Cafe.Interface.Services;
using PELMEDEX.Client.Common.Security;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using PELMEDEX.Supervisor.SystemStats.Module.CallActivityView;

namespace PELMEDEX.Supervisor.SystemStats.Module.Example
{
    internal static class Program
    {
        private static int Main()
        {
            // The host's services, with a user who may see every queue list, and a connected server session.
            var host = new HostServices(CultureInfo.GetCultureInfo("en-US"), new UserPermissions(new string[0], QueueLists, false), false);
            host.Session.SetConnectionState(ConnectionState.Up, "example");
            var contentSpaceService = host.ContentSpaceService;

            var moduleInfo = new ModuleInfo();
            Console.WriteLine("Module: {0}", moduleInfo.Title);
            moduleInfo.CreateInitializer().Initialize();

            // The controller registers on a pool thread, the serializers last of all, Call Activity's at
            // the very end; the host sees the views once it is done.
            host.RunUntil(Registered<CallActivity_PersistenceModel>, TimeSpan.FromSeconds(10));

            foreach (var module in host.ApplicationService.RegisteredModules)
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

        private static readonly string[] QueueLists =
        {
            PermissionName.AccessListNames.ViewUserQueueList, PermissionName.AccessListNames.ViewWorkgroupQueueList,
            PermissionName.AccessListNames.ViewStationQueueList, PermissionName.AccessListNames.ViewLineQueueList
        };

        // True once the serializer of T's saved state is registered.
        private static bool Registered<T>() where T : new()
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
    }
}
