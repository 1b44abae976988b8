// Stand-in for the maker's client security and user services (PELMEDEX.Client.Common.Security, .UI.UserPicture, .UI.Interactions).
using PELMEDEX.Queues.UI.QueueControl.UserPermissions;
using PELMEDEX.ResourcesCommon;

namespace PELMEDEX.Client.Common.Security
{
    public static class PermissionName
    {
        public static class AccessListNames
        {
            public const string ViewUserQueueList = "ViewUserQueueList";
            public const string ViewWorkgroupQueueList = "ViewWorkgroupQueueList";
            public const string ViewStationQueueList = "ViewStationQueueList";
            public const string ViewLineQueueList = "ViewLineQueueList";
        }

        public static class UserRightNames
        {
            public const string ShowTransferButton = "ShowTransferButton";
        }
    }

    public interface IUserPermissions
    {
        bool HasRight(string rightName);
    }
}

namespace PELMEDEX.Client.Common.UI.UserPicture
{
    public interface IUserPictureService
    {
        int GetDefaultUserPictureSize();

        int GetDefaultLocationPictureSize();

        IImageContainer GetUserPicture(string userId, int size);

        IImageContainer GetLocationPicture(string userId, int size);
    }
}

namespace PELMEDEX.Client.Common.UI.Interactions
{
    // The host's interaction form manager (interaction properties forms).
    public interface IInteractionFormManager
    {
    }
}
