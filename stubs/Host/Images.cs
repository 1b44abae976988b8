// Stand-in for the maker's image resources (PELMEDEX.ResourcesCommon, PELMEDEX.Client.Resources.*): named image containers whose bitmaps are blank placeholders, the maker's artwork not being available.
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PELMEDEX.ResourcesCommon
{
    // One named image. A class, not an interface: under Mono (no PresentationCore) a virtual member typed
    // with a WPF class stops the type from loading, while these plain getters are only resolved when called.
    // The bitmaps are made on first use and kept as plain objects.
    public sealed class IImageContainer
    {
        private object _BitmapSource16;
        private object _BitmapSource;

        public IImageContainer(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public BitmapSource BitmapSource16
        {
            get { return (BitmapSource)(_BitmapSource16 ?? (_BitmapSource16 = CreateBlank(16))); }
        }

        public BitmapSource BitmapSource
        {
            get { return (BitmapSource)(_BitmapSource ?? (_BitmapSource = CreateBlank(32))); }
        }

        public override string ToString()
        {
            return Name;
        }

        private static object CreateBlank(int size)
        {
            var bitmap = BitmapSource.Create(size, size, 96, 96, PixelFormats.Bgra32, null, new byte[size * size * 4], size * 4);
            bitmap.Freeze();
            return bitmap;
        }
    }

    public static class IcObjects
    {
        private static readonly IImageContainer _Server = new IImageContainer("IcObjects.Server");
        private static readonly IImageContainer _SessionManager = new IImageContainer("IcObjects.SessionManager");
        private static readonly IImageContainer _Session = new IImageContainer("IcObjects.Session");
        private static readonly IImageContainer _LineQueue = new IImageContainer("IcObjects.LineQueue");
        private static readonly IImageContainer _StationQueue = new IImageContainer("IcObjects.StationQueue");
        private static readonly IImageContainer _WorkgroupQueue = new IImageContainer("IcObjects.WorkgroupQueue");
        private static readonly IImageContainer _UserQueue = new IImageContainer("IcObjects.UserQueue");

        public static IImageContainer Server { get { return _Server; } }
        public static IImageContainer SessionManager { get { return _SessionManager; } }
        public static IImageContainer Session { get { return _Session; } }
        public static IImageContainer LineQueue { get { return _LineQueue; } }
        public static IImageContainer StationQueue { get { return _StationQueue; } }
        public static IImageContainer WorkgroupQueue { get { return _WorkgroupQueue; } }
        public static IImageContainer UserQueue { get { return _UserQueue; } }
    }
}

namespace PELMEDEX.Client.Resources
{
    using PELMEDEX.ResourcesCommon;

    public static class Generic
    {
        private static readonly IImageContainer _Error = new IImageContainer("Generic.Error");
        private static readonly IImageContainer _Edit = new IImageContainer("Generic.Edit");
        private static readonly IImageContainer _DeleteColumn = new IImageContainer("Generic.DeleteColumn");

        public static IImageContainer Error { get { return _Error; } }
        public static IImageContainer Edit { get { return _Edit; } }
        public static IImageContainer DeleteColumn { get { return _DeleteColumn; } }
    }

    public static class Agent
    {
        private static readonly IImageContainer _Normal = new IImageContainer("Agent.Normal");

        public static IImageContainer Normal { get { return _Normal; } }
    }

    public static class InteractionClient
    {
        public static class ContactTypes
        {
            private static readonly IImageContainer _User = new IImageContainer("InteractionClient.ContactTypes.User");

            public static IImageContainer User { get { return _User; } }
        }
    }
}

namespace PELMEDEX.Client.Resources.Supervisor.SupervisorGeneric
{
    using PELMEDEX.ResourcesCommon;

    public static class Alert
    {
        private static readonly IImageContainer _Image = new IImageContainer("SupervisorGeneric.Alert");

        public static BitmapSource BitmapSource16 { get { return _Image.BitmapSource16; } }
        public static BitmapSource BitmapSource { get { return _Image.BitmapSource; } }
    }
    public static class DeleteStatistic
    {
        private static readonly IImageContainer _Image = new IImageContainer("SupervisorGeneric.DeleteStatistic");

        public static BitmapSource BitmapSource16 { get { return _Image.BitmapSource16; } }
    }
}


namespace PELMEDEX.Client.Resources.Supervisor.SupervisorView
{
    using PELMEDEX.ResourcesCommon;

    public static class SystemStatistics
    {
        private static readonly IImageContainer _Icon = new IImageContainer("SupervisorView.SystemStatistics");

        public static IImageContainer Icon { get { return _Icon; } }
    }

    public static class License
    {
        private static readonly IImageContainer _Icon = new IImageContainer("SupervisorView.License");

        public static IImageContainer Icon { get { return _Icon; } }
    }

    public static class SystemSessionManager
    {
        private static readonly IImageContainer _Icon = new IImageContainer("SupervisorView.SystemSessionManager");

        public static IImageContainer Icon { get { return _Icon; } }
    }

    public static class SystemGraph
    {
        private static readonly IImageContainer _Icon = new IImageContainer("SupervisorView.SystemGraph");

        public static IImageContainer Icon { get { return _Icon; } }
    }

    public static class SystemQueues
    {
        private static readonly IImageContainer _Icon = new IImageContainer("SupervisorView.SystemQueues");

        public static IImageContainer Icon { get { return _Icon; } }
    }

    public static class SystemCallActivity
    {
        private static readonly IImageContainer _Icon = new IImageContainer("SupervisorView.SystemCallActivity");

        public static IImageContainer Icon { get { return _Icon; } }
    }
}

namespace PELMEDEX.Client.Resources.Supervisor.OptimizerView
{
    using PELMEDEX.ResourcesCommon;

    public static class OptimizerRemoveCategory
    {
        private static readonly IImageContainer _Image = new IImageContainer("OptimizerView.OptimizerRemoveCategory");

        public static BitmapSource BitmapSource16 { get { return _Image.BitmapSource16; } }
    }
}

namespace PELMEDEX.Client.Resources.Supervisor.Toolbar
{
    using PELMEDEX.ResourcesCommon;

    public static class Listen
    {
        private static readonly IImageContainer _Image = new IImageContainer("Toolbar.Listen");

        public static BitmapSource BitmapSource16 { get { return _Image.BitmapSource16; } }
    }
}
