// Stand-in for the maker's queue parameters (PELMEDEX.Statistics.UI.DataModel.Queues): the queue type, queue name and interaction type parameters of the queue views.
using System;
using System.Collections.Generic;
using System.Linq;
using PELMEDEX.Client.Common.Security;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.IceLib.Interactions;
using PELMEDEX.IceLib.Statistics;
using PELMEDEX.Statistics.UI.DataModel.Parameters;
using PELMEDEX.Queues.UI.QueueControl.UserPermissions;

namespace PELMEDEX.Statistics.UI.DataModel.Queues
{
    public enum QueueAccessPermission
    {
        None,
        View
    }

    // The access a user needs to a queue for its name to be listed.
    public class QueueNamesAccessAttributes
    {
        public QueueNamesAccessAttributes(QueueAccessPermission permission)
        {
            Permission = permission;
        }

        public QueueAccessPermission Permission { get; private set; }
    }

    public static class QueueNameParameter
    {
        public static readonly ParameterTypeId QueueNameId = new ParameterTypeId("PELMEDEX.Queue:Name");
    }

    // A queue type value ("Line", "Station", "Workgroup" or "User").
    public class QueueTypeParameterValue : StatisticParameterValue
    {
        public QueueTypeParameterValue(QueueType type)
            : base(new ParameterValue(QueueTypeParameter.QueueTypeId, type.ToString()), null, null)
        {
            Type = type;
        }

        public QueueType Type { get; private set; }

        // The queue type a value names; None for null or an unknown value.
        public static QueueType TypeFromParameterValue(IStatisticParameterValue parameterValue)
        {
            QueueType type;
            if (parameterValue == null || !Enum.TryParse(parameterValue.Value, false, out type))
            {
                return QueueType.None;
            }
            return type;
        }
    }

    // The queue types the user may view; selecting one loads that type's queue names from the catalog
    // (values of QueueNameParameter.QueueNameId under the queue type value), and loads them again
    // when the catalog changes them.
    public class QueueTypeParameter : StatisticParameter
    {
        public static readonly ParameterTypeId QueueTypeId = new ParameterTypeId("PELMEDEX.Queue:Type");

        private static readonly Dictionary<QueueType, string> _AccessLists = new Dictionary<QueueType, string>
        {
            { QueueType.Line, PermissionName.AccessListNames.ViewLineQueueList },
            { QueueType.Station, PermissionName.AccessListNames.ViewStationQueueList },
            { QueueType.Workgroup, PermissionName.AccessListNames.ViewWorkgroupQueueList },
            { QueueType.User, PermissionName.AccessListNames.ViewUserQueueList }
        };

        private readonly IUserAccessListPermissions _AccessListPermissions;
        private Func<QueueType, bool> _QueueTypeFilter;
        private IList<IStatisticParameterValue> _QueueNames = new List<IStatisticParameterValue>();

        public QueueTypeParameter(Session session, IUserPermissions userPermissions, QueueNamesAccessAttributes accessAttributes, IUserAccessListPermissions accessListPermissions)
            : base(QueueTypeId)
        {
            Guard.ArgumentNotNull(session, "session");
            Guard.ArgumentNotNull(accessListPermissions, "accessListPermissions");

            _AccessListPermissions = accessListPermissions;
            UpdateQueueTypes();
            StatisticParameterValueCatalog.ParameterValuesChanged += CatalogChanged;
        }

        public event EventHandler QueueNamesLoading;

        public event EventHandler QueueNamesLoaded;

        // Leaves out the queue types it returns false for.
        public Func<QueueType, bool> QueueTypeFilter
        {
            get { return _QueueTypeFilter; }
            set
            {
                _QueueTypeFilter = value;
                UpdateQueueTypes();
            }
        }

        public QueueType SelectedQueueType
        {
            get { return QueueTypeParameterValue.TypeFromParameterValue(SelectedParameterValue); }
        }

        public string SelectedQueueTypeToString
        {
            get { return SelectedParameterValue == null ? null : SelectedParameterValue.DisplayString; }
        }

        public IEnumerable<IStatisticParameterValue> QueueNames
        {
            get { return _QueueNames; }
        }

        public override void Dispose()
        {
            StatisticParameterValueCatalog.ParameterValuesChanged -= CatalogChanged;
            base.Dispose();
        }

        protected override void OnSelectedParameterValueChanged()
        {
            base.OnSelectedParameterValueChanged();
            LoadQueueNames();
        }

        private void LoadQueueNames()
        {
            Raise(QueueNamesLoading);
            IStatisticParameterValue selected = SelectedParameterValue;
            _QueueNames = selected == null
                ? new List<IStatisticParameterValue>()
                : CatalogQueueNames(selected)
                    .Select(name => StatisticParameterValueFactory.CreateStatisticParameter(QueueNameParameter.QueueNameId, name, null))
                    .ToList();
            OnPropertyChanged("QueueNames");
            Raise(QueueNamesLoaded);
        }

        private static IList<string> CatalogQueueNames(IStatisticParameterValue queueType)
        {
            return StatisticParameterValueCatalog.GetParameterValues(QueueNameParameter.QueueNameId, new[] { queueType.ParameterValue });
        }

        // The catalog may change on any thread; while a type is selected, its names load again on the
        // main thread once the catalog's differ from those loaded.
        private void CatalogChanged(object sender, EventArgs e)
        {
            MainThreadDispatcher.BeginExecute(() =>
            {
                IStatisticParameterValue selected = SelectedParameterValue;
                if (selected != null && !CatalogQueueNames(selected).SequenceEqual(_QueueNames.Select(name => name.Value)))
                {
                    LoadQueueNames();
                }
            });
        }

        private void UpdateQueueTypes()
        {
            SetParameterValues(_AccessLists
                .Where(entry => _AccessListPermissions.HasAccessList(entry.Value))
                .Where(entry => _QueueTypeFilter == null || _QueueTypeFilter(entry.Key))
                .Select(entry => (IStatisticParameterValue)new QueueTypeParameterValue(entry.Key)));
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    // The interaction types a queue view can show.
    public class InteractionTypeParameter : StatisticParameter
    {
        public InteractionTypeParameter()
            : base(new ParameterTypeId("PELMEDEX.Queue:InteractionType"))
        {
            SetParameterValues(Enum.GetNames(typeof(InteractionType))
                .Select(name => StatisticParameterValueFactory.CreateStatisticParameter(ParameterTypeId, name, null)));
        }

        public QueueType QueueType { get; private set; }

        public void SetQueueType(QueueType queueType)
        {
            QueueType = queueType;
        }
    }
}
