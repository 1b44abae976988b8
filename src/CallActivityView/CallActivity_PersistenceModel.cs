/*
 * Holds the call-activity view's saved settings for XML serialization: the selected queue type,
 * kept in a ParameterValueSerializer, and separate column lists for line queues and station
 * queues. Only QueueTypeSerializer and the two column lists are written to XML; the [XmlIgnore]
 * members are views over them or runtime state. QueueType is recomputed from the serializer on
 * every read, and QueueColumns sends reads and writes to the line list when that type is Line and
 * to the station list otherwise. Setting QueueTypeParameterValue therefore decides which list
 * later QueueColumns reads and writes use.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PELMEDEX.IceLib.Interactions;
using PELMEDEX.Queues.UI.QueueControlColumns;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.DataModel.Parameters;
using PELMEDEX.Statistics.UI.DataModel.Queues;
using PELMEDEX.Statistics.UI.DataModel.Serialization;

namespace PELMEDEX.Supervisor.SystemStats.Module.CallActivityView
{
  [XmlRoot]
  public class CallActivity_PersistenceModel : IDisposable
  {
    public ParameterValueSerializer QueueTypeSerializer { get; set; }
    public List<PersistedQueueColumn> LineQueueColumns { get; set; }
    public List<PersistedQueueColumn> StationQueueColumns { get; set; }

    /// <summary>
    /// A new model starts invalid with empty lists; the view model sets IsValid to true after it
    /// persists or deserializes the model.
    /// </summary>
    public CallActivity_PersistenceModel()
    {
      IsValid = false;
      QueueTypeSerializer = new ParameterValueSerializer();
      LineQueueColumns = new List<PersistedQueueColumn>();
      StationQueueColumns = new List<PersistedQueueColumn>();
    }

    [XmlIgnore]
    public IStatisticParameterValue QueueTypeParameterValue
    {
      get
      {
        // Each read builds a fresh value from the serializer, and it is null once the serializer
        // has been cleared by a null assignment or by Dispose.
        return (QueueTypeSerializer != null) ? QueueTypeSerializer.ToParameterValue() : null;
      }
      set
      {
        // The value is wrapped in a new serializer, so the serializer is the form that reaches the
        // XML.
        QueueTypeSerializer = (value == null) ? null : new ParameterValueSerializer(value);
      }
    }

    [XmlIgnore]
    public bool IsValid { get; set; }

    [XmlIgnore]
    public QueueType QueueType
    {
      get
      {
        return PELMEDEX.Statistics.UI.DataModel.Queues.QueueTypeParameterValue.TypeFromParameterValue(QueueTypeParameterValue);
      }
    }

    [XmlIgnore]
    public List<PersistedQueueColumn> QueueColumns
    {
      get
      {
        // Any type other than Line, including None, selects the station list.
        return (QueueType == QueueType.Line) ? LineQueueColumns : StationQueueColumns;
      }
      set
      {
        if (QueueType == QueueType.Line)
        {
          LineQueueColumns = value;
        }
        else
        {
          StationQueueColumns = value;
        }
      }
    }

    /// <summary>
    /// After Dispose, QueueTypeParameterValue returns null and both lists are null, so QueueColumns
    /// also returns null.
    /// </summary>
    public void Dispose()
    {
      QueueTypeSerializer = null;
      if (LineQueueColumns != null)
      {
        LineQueueColumns.Clear();
        LineQueueColumns = null;
      }

      if (StationQueueColumns != null)
      {
        StationQueueColumns.Clear();
        StationQueueColumns = null;
      }
    }
  }
}
