// Stand-in for the maker's client security and user services (PELMEDEX.Client.Common.Security, .UI.UserPicture, .UI.Interactions): the signed-in user's permissions as the host hands them, user pictures, and the interaction properties form.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PELMEDEX.IceLib.Interactions;
using PELMEDEX.Queues.UI.QueueControl.UserPermissions;
using PELMEDEX.ResourcesCommon;
using PELMEDEX.Statistics.UI.DataModel.AlertService;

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

    // The signed-in user's rights, access lists and alert permission, as the host hands them.
    public class UserPermissions : IUserPermissions, IUserAccessListPermissions, IAlertPermissions
    {
        private readonly HashSet<string> _Rights;
        private readonly HashSet<string> _AccessLists;

        public UserPermissions(IEnumerable<string> rights, IEnumerable<string> accessLists, bool allowAlertProgramming)
        {
            Guard.ArgumentNotNull(rights, "rights");
            Guard.ArgumentNotNull(accessLists, "accessLists");

            _Rights = new HashSet<string>(rights);
            _AccessLists = new HashSet<string>(accessLists);
            AllowAlertProgramming = allowAlertProgramming;
        }

        public bool AllowAlertProgramming { get; private set; }

        public bool HasRight(string rightName)
        {
            return rightName != null && _Rights.Contains(rightName);
        }

        public bool HasAccessList(string accessListName)
        {
            return accessListName != null && _AccessLists.Contains(accessListName);
        }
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

    // The pictures of users and of their office locations, by user id, as the server hands them;
    // a user without one has none (null). The pictures are kept at the default sizes given.
    public class UserPictureService : IUserPictureService
    {
        private readonly object _Lock = new object();
        private readonly Dictionary<string, IImageContainer> _UserPictures = new Dictionary<string, IImageContainer>();
        private readonly Dictionary<string, IImageContainer> _LocationPictures = new Dictionary<string, IImageContainer>();
        private readonly int _DefaultUserPictureSize;
        private readonly int _DefaultLocationPictureSize;

        public UserPictureService(int defaultUserPictureSize, int defaultLocationPictureSize)
        {
            _DefaultUserPictureSize = defaultUserPictureSize;
            _DefaultLocationPictureSize = defaultLocationPictureSize;
        }

        public int GetDefaultUserPictureSize()
        {
            return _DefaultUserPictureSize;
        }

        public int GetDefaultLocationPictureSize()
        {
            return _DefaultLocationPictureSize;
        }

        public IImageContainer GetUserPicture(string userId, int size)
        {
            return Find(_UserPictures, userId);
        }

        public IImageContainer GetLocationPicture(string userId, int size)
        {
            return Find(_LocationPictures, userId);
        }

        // Server side: hands over a user's picture and office location picture (either may be null).
        public void SetPictures(string userId, IImageContainer userPicture, IImageContainer locationPicture)
        {
            Guard.ArgumentNotNullOrEmptyString(userId, "userId");

            lock (_Lock)
            {
                _UserPictures[userId] = userPicture;
                _LocationPictures[userId] = locationPicture;
            }
        }

        private IImageContainer Find(Dictionary<string, IImageContainer> pictures, string userId)
        {
            lock (_Lock)
            {
                IImageContainer picture;
                return userId != null && pictures.TryGetValue(userId, out picture) ? picture : null;
            }
        }
    }
}

namespace PELMEDEX.Client.Common.UI.Interactions
{
    // The host's interaction form manager (interaction properties forms).
    public interface IInteractionFormManager
    {
        void ShowProperties(Interaction interaction);
    }

    // The host's form manager: a plain window that lists the interaction's id, type and the
    // attributes the server set on it.
    public class InteractionFormManager : IInteractionFormManager
    {
        public void ShowProperties(Interaction interaction)
        {
            Guard.ArgumentNotNull(interaction, "interaction");

            var lines = new[] { "Id: " + interaction.InteractionId, "Type: " + interaction.InteractionType }
                .Concat(interaction.GetAttributes().Select(attribute => attribute.Key + ": " + attribute.Value));
            new Window
            {
                Title = "Properties - " + interaction.InteractionId,
                Content = new TextBox { Text = string.Join(Environment.NewLine, lines), IsReadOnly = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto },
                Width = 400,
                Height = 300
            }.Show();
        }
    }
}
