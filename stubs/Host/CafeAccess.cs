// Stand-in for the host's licence access service (PELMEDEX.Cafe.Interface.Access): it always refuses access.
using PELMEDEX.Cafe.Interface;
using PELMEDEX.Cafe.Interface.Services;

namespace PELMEDEX.Cafe.Interface.Access
{
    public interface IAccessDescriptor
    {
        string AccessDescription { get; }
    }

    public class LicenseAccessDescriptor : IAccessDescriptor
    {
        public LicenseAccessDescriptor(string accessDescription)
        {
            AccessDescription = accessDescription;
        }

        public string AccessDescription { get; private set; }
    }

    public interface IAccessMonitor
    {
        bool HasAccess { get; }
    }

    public interface IAccessService
    {
        IAccessMonitor StartMonitoringAccess(IAccessDescriptor accessDescriptor);
    }

    // The stand-in grants nothing: every monitor it starts reports no access, and never changes.
    public class AccessService : IAccessService
    {
        public IAccessMonitor StartMonitoringAccess(IAccessDescriptor accessDescriptor)
        {
            Guard.ArgumentNotNull(accessDescriptor, "accessDescriptor");

            return new RefusedAccessMonitor();
        }

        private sealed class RefusedAccessMonitor : IAccessMonitor
        {
            public bool HasAccess
            {
                get { return false; }
            }
        }
    }

    public static class AccessBehaviors
    {
        public static IViewBehavior RegisteredViewUnavailableWhenAccessDenied(IAccessDescriptor accessDescriptor)
        {
            return new AccessBehavior(accessDescriptor);
        }

        public static IViewBehavior ViewContentsUnavailableWhenAccessDenied(IAccessDescriptor accessDescriptor)
        {
            return new AccessBehavior(accessDescriptor);
        }

        // Holds while the host's access service (IAccessService) reports access for the descriptor.
        private sealed class AccessBehavior : IViewBehavior
        {
            private readonly object _Lock = new object();
            private readonly IAccessDescriptor _AccessDescriptor;
            private IAccessMonitor _Monitor;

            public AccessBehavior(IAccessDescriptor accessDescriptor)
            {
                Guard.ArgumentNotNull(accessDescriptor, "accessDescriptor");
                _AccessDescriptor = accessDescriptor;
            }

            public bool IsViewAvailable
            {
                get
                {
                    lock (_Lock)
                    {
                        if (_Monitor == null)
                        {
                            var accessService = ServicesManager.Get<IAccessService>();
                            if (accessService == null)
                            {
                                return false;
                            }
                            _Monitor = accessService.StartMonitoringAccess(_AccessDescriptor);
                        }
                        return _Monitor.HasAccess;
                    }
                }
            }
        }
    }
}
