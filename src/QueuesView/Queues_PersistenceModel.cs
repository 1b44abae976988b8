/*
 * Holds a queue view's settings in a form XmlSerializer can write and read: the selected queue
 * name and column list for each of the line, station, workgroup and user queues, the list width, a
 * sort flag and statistic parameter values. XmlIgnore members translate between that stored form
 * and the types the view works with: ParameterValues wraps the serializer list, QueueMap turns
 * names into parameter values keyed by QueueType, and QueueColumnMap groups the four column lists.
 * PersistedDataValid is never stored, so a freshly read instance reports false until a caller sets
 * it.
 */
using System;
using System.Collections.Generic;
using PELMEDEX.Queues.UI.QueueControlColumns;
using PELMEDEX.Statistics.UI.DataModel.Queues;
using PELMEDEX.IceLib.Interactions;
using PELMEDEX.Statistics.UI.DataModel.Parameters;
using System.Xml.Serialization;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using PELMEDEX.ResourcesCommon;
using PELMEDEX.Client.Resources;
using System.Linq;

namespace PELMEDEX.Supervisor.SystemStats.Module.QueuesView
{

    /// <summary>
    /// With no name given, the root element takes the class name.
    /// </summary>
    [XmlRoot]
    public class Queues_PersistenceModel : IDisposable
    {
        /// <summary>
        /// The form that is actually written; ParameterValues converts to and from it.
        /// </summary>
        public List<ParameterValueSerializer> SerializableParameterValues { get; set; }

        public string SelectedLineQueueName { get; set; }

        public string SelectedStationQueueName { get; set; }

        public string SelectedWorkgroupQueueName { get; set; }

        public string SelectedUserQueueName { get; set; }
        
        public double QueueListWidth { get; set; }

        /// <summary>
        /// List of columns that are displayed in the Line queue.
        /// </summary>
        public List<PersistedQueueColumn> LineQueueColumns { get; set; }

        /// <summary>
        /// List of columns that are displayed in the Station queue.
        /// </summary>
        public List<PersistedQueueColumn> StationQueueColumns { get; set; }

        /// <summary>
        /// List of columns that are displayed in the Workgroup queue.
        /// </summary>
        public List<PersistedQueueColumn> WorkgroupQueueColumns { get; set; }

        /// <summary>
        /// List of columns that are displayed in the User queue.
        /// </summary>
        public List<PersistedQueueColumn> UserQueueColumns { get; set; }

        /// <summary>
        /// Must exist for serialization.
        /// </summary>
        public Queues_PersistenceModel()
        {
            // The serializer also runs this constructor, so deserialized instances start out
            // invalid too.
            PersistedDataValid = false;
            SerializableParameterValues = new List<ParameterValueSerializer>();
        }

        #region Parameter Values (backwards compatible version for old serialization)
        [XmlIgnore]
        public IEnumerable<IStatisticParameterValue> ParameterValues
        {
            get
            {
                // Recreated if null, for example after Dispose, so the getter then returns an
                // empty sequence.
                if ( SerializableParameterValues == null )
                {
                    SerializableParameterValues = new List<ParameterValueSerializer>();
                }

                // Each read converts every stored entry afresh into a new list.
                return SerializableParameterValues.ConvertAll( serializableParam => serializableParam.ToParameterValue() );
            }

            set
            {
                if ( SerializableParameterValues == null )
                {
                    SerializableParameterValues = new List<ParameterValueSerializer>();                   
                }
                else
                {
                    // Assigning replaces all stored values; assigning null leaves the list empty.
                    SerializableParameterValues.Clear();
                }

                if ( value != null )
                {
                    foreach ( IStatisticParameterValue param in value )
                    {
                        SerializableParameterValues.Add( new ParameterValueSerializer( param ) );
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Lets the QueueMap getter build each queue name value through the factory together with
        /// its queue image.
        /// </summary>
        private IStatisticParameterValue CreateStatisticParameterValue( IceLib.Statistics.ParameterTypeId type, string value, IImageContainer image )
        {
            return StatisticParameterValueFactory.CreateStatisticParameter( type, value, image );
        }

        [XmlIgnore]
        public bool PersistedDataValid { get; set; }

        [XmlIgnore]
        internal Dictionary<QueueType, IStatisticParameterValue> QueueMap
        {
            get
            {
                // Built anew on each read with all four keys; a null or empty name maps to a null
                // value, so with SelectedLineQueueName "Q1" and no station name, Line holds a "Q1"
                // value with the line queue image and Station holds null.
                return new Dictionary<QueueType, IStatisticParameterValue>
                       	{
                       		{ QueueType.Line, String.IsNullOrEmpty( SelectedLineQueueName ) ? null : CreateStatisticParameterValue( QueueNameParameter.QueueNameId, SelectedLineQueueName, IcObjects.LineQueue ) },
                       		{ QueueType.Station, String.IsNullOrEmpty( SelectedStationQueueName ) ? null : CreateStatisticParameterValue( QueueNameParameter.QueueNameId, SelectedStationQueueName, IcObjects.StationQueue ) },
                       		{ QueueType.Workgroup, String.IsNullOrEmpty( SelectedWorkgroupQueueName ) ? null : CreateStatisticParameterValue( QueueNameParameter.QueueNameId, SelectedWorkgroupQueueName, IcObjects.WorkgroupQueue ) },
                       		{ QueueType.User, String.IsNullOrEmpty( SelectedUserQueueName ) ? null : CreateStatisticParameterValue( QueueNameParameter.QueueNameId, SelectedUserQueueName, IcObjects.UserQueue ) }
                       	};
            }

            set
            {
                Guard.ArgumentNotNull( value, "value" );

                IStatisticParameterValue paramValue;

                // Only keys present in the map are applied: { Line: null } clears
                // SelectedLineQueueName and leaves the other three names as they were.
                if ( value.TryGetValue( QueueType.Line, out paramValue ) )
                {
                    SelectedLineQueueName = ( paramValue == null ) ? null : paramValue.Value;
                }

                if ( value.TryGetValue( QueueType.Station, out paramValue ) )
                {
                    SelectedStationQueueName = ( paramValue == null ) ? null : paramValue.Value;
                }

                if ( value.TryGetValue( QueueType.Workgroup, out paramValue ) )
                {
                    SelectedWorkgroupQueueName = ( paramValue == null ) ? null : paramValue.Value;
                }

                if ( value.TryGetValue( QueueType.User, out paramValue ) )
                {
                    SelectedUserQueueName = ( paramValue == null ) ? null : paramValue.Value;
                }
            }
        }

        [XmlIgnore]
        internal Dictionary<QueueType, List<PersistedQueueColumn>> QueueColumnMap
        {
            get
            {
                // Unlike QueueMap, this omits types whose list has fewer than two columns.
                Dictionary<QueueType, List<PersistedQueueColumn>> queueColumns = new Dictionary<QueueType, List<PersistedQueueColumn>>();

                StoreQueueColumns( QueueType.Line, LineQueueColumns, queueColumns );
                StoreQueueColumns( QueueType.Station, StationQueueColumns, queueColumns );
                StoreQueueColumns( QueueType.Workgroup, WorkgroupQueueColumns, queueColumns );
                StoreQueueColumns( QueueType.User, UserQueueColumns, queueColumns );

                return queueColumns;
            }

            set
            {
                Guard.ArgumentNotNull( value, "value" );

                // Every type is assigned, so a missing key sets that list to null; for a
                // one-column Line list, reading the map and assigning it back clears
                // LineQueueColumns.
                LineQueueColumns = RetrieveColumns( QueueType.Line, value );
                StationQueueColumns = RetrieveColumns( QueueType.Station, value );
                WorkgroupQueueColumns = RetrieveColumns( QueueType.Workgroup, value );
                UserQueueColumns = RetrieveColumns( QueueType.User, value );
            }
        }

        private void StoreQueueColumns( QueueType type, IEnumerable<PersistedQueueColumn> columns, Dictionary<QueueType, List<PersistedQueueColumn>> queueColumnMap )
        {
            // Copies the list, so edits to the map's list do not change the property; null, empty
            // and one-column lists are left out.
            if ( columns != null && columns.Count() >= 2 )
            {
                queueColumnMap[type] = new List<PersistedQueueColumn>( columns );
            }
        }

        private List<PersistedQueueColumn> RetrieveColumns( QueueType type, Dictionary<QueueType, List<PersistedQueueColumn>> queueColumnMap )
        {
            List<PersistedQueueColumn> columns = null;

            // TryGetValue leaves columns null when the key is absent.
            queueColumnMap.TryGetValue( type, out columns );
            return columns;
        }

        public void Dispose()
        {
            // Clears then drops the list; ParameterValues recreates an empty one if read
            // afterwards.
            if ( SerializableParameterValues != null )
            {
                SerializableParameterValues.Clear();
            }

            SerializableParameterValues = null;
        }

        public bool SortByActivity { get; set; }
    }
}
