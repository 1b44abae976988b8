// Stand-in for the host program's start-up (PELMEDEX.Cafe.Interface.Services): creates every service the host offers its modules, registers each where the module's code fetches it, and takes the calling thread as the UI thread.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using PELMEDEX.Cafe.Interface.Access;
using PELMEDEX.Cafe.Interface.Application;
using PELMEDEX.Cafe.Interface.Connection;
using PELMEDEX.Cafe.Interface.Content;
using PELMEDEX.Client.Common.Security;
using PELMEDEX.Client.Common.Server;
using PELMEDEX.Client.Common.UI.Interactions;
using PELMEDEX.Client.Common.UI.UserPicture;
using PELMEDEX.Components;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.Queues.UI.QueueControl.UserPermissions;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Statistics.UI.Controls.Alerts;
using PELMEDEX.Statistics.UI.DataModel.AlertService;
using PELMEDEX.Supervisor.Common.Module.ListenToQueue;

namespace PELMEDEX.Cafe.Interface.Services
{
    // The host's services, set up once for the process, on the thread that is to be the UI thread.
    public class HostServices
    {
        private readonly Dispatcher _Dispatcher = Dispatcher.CurrentDispatcher;

        public HostServices(CultureInfo applicationUICulture, UserPermissions userPermissions, bool canListenToQueues)
        {
            Guard.ArgumentNotNull(applicationUICulture, "applicationUICulture");
            Guard.ArgumentNotNull(userPermissions, "userPermissions");

            Session = new Session();
            ServerParameters = new ServerParameters();
            UserPictureService = new UserPictureService(32, 32);
            ApplicationService = new ApplicationService();
            ContentSpaceService = new ContentSpaceService();
            WorkspaceService = new WorkspaceService();

            // What the module fetches from the root component container (Resolve, TryResolve).
            var container = new ComponentContainer();
            container.Register(Session);
            container.Register<ICultureService>(new CultureService(applicationUICulture));
            container.Register<IServerParameters>(ServerParameters);
            container.Register<IAlertPermissions>(userPermissions);
            container.Register<IUserPermissions>(userPermissions);
            container.Register<IUserAccessListPermissions>(userPermissions);
            container.Register<IUserPictureService>(UserPictureService);
            container.Register<IListenToQueueService>(new ListenToQueueService(canListenToQueues));
            container.Register<IInteractionFormManager>(new InteractionFormManager());
            ComponentContainerLocator.RootComponentContainer = container;

            // What it fetches from the service registry (ServicesManager.Get).
            ServicesManager.Register<IApplicationService>(ApplicationService);
            ServicesManager.Register<IContentSpaceService>(ContentSpaceService);
            ServicesManager.Register(WorkspaceService);
            ServicesManager.Register<IICSessionService>(new ICSessionService(Session));
            ServicesManager.Register<IAccessService>(new AccessService());

            // The dialog service's contract names WPF's Window, which Mono (the tests, the example) does not
            // have: there the dialog services are left out.
            if (Type.GetType("System.Windows.Window, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") != null)
            {
                RegisterDialogServices(container);
            }

            // Work handed to the main thread runs on this one.
            MainThreadDispatcher.Dispatcher = _Dispatcher;
        }

        // The server's side: the session and its connection state, the server parameters, the user pictures.
        public Session Session { get; private set; }

        public ServerParameters ServerParameters { get; private set; }

        public UserPictureService UserPictureService { get; private set; }

        public ApplicationService ApplicationService { get; private set; }

        public ContentSpaceService ContentSpaceService { get; private set; }

        public WorkspaceService WorkspaceService { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RegisterDialogServices(ComponentContainer container)
        {
            var dialogService = new StatisticsDialogService();
            container.Register<IStatisticsDialogService>(dialogService);
            ServicesManager.Register<IEditAlerts2>(new AlertsEditor(dialogService));
        }

        // On the UI thread: runs its dispatcher, so that work handed to the main thread gets done, until
        // the condition holds or the time is up. True when the condition holds.
        public bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            Guard.ArgumentNotNull(condition, "condition");

            var stopwatch = Stopwatch.StartNew();
            var frame = new DispatcherFrame();
            var timer = new DispatcherTimer(DispatcherPriority.Background, _Dispatcher) { Interval = TimeSpan.FromMilliseconds(50) };
            timer.Tick += (sender, e) => frame.Continue = !condition() && stopwatch.Elapsed < timeout;
            timer.Start();
            Dispatcher.PushFrame(frame);
            timer.Stop();
            return condition();
        }
    }
}
