// Stand-in for the maker's server statistics library (PELMEDEX.IceLib.Statistics): parameter type ids and values, statistic keys, parameter queries and drill-down queries.
using System;
using System.Collections.Generic;
using System.Linq;
using PELMEDEX.IceLib.Connection;

namespace PELMEDEX.IceLib.Statistics
{
    /// <summary>
    /// The id of a statistic parameter type, e.g. "PELMEDEX.Queue:Name". Two ids are equal when
    /// their text is equal.
    /// </summary>
    public sealed class ParameterTypeId : IEquatable<ParameterTypeId>
    {
        public ParameterTypeId(string id)
        {
            Guard.ArgumentNotNullOrEmptyString(id, "id");
            Id = id;
        }

        public string Id { get; private set; }

        public bool Equals(ParameterTypeId other)
        {
            return !ReferenceEquals(other, null) && string.Equals(Id, other.Id, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ParameterTypeId);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return Id;
        }

        public static bool operator ==(ParameterTypeId left, ParameterTypeId right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(ParameterTypeId left, ParameterTypeId right)
        {
            return !(left == right);
        }
    }

    /// <summary>
    /// One value of a parameter type, as the server knows it.
    /// </summary>
    public class ParameterValue
    {
        public ParameterValue(ParameterTypeId type, string value)
        {
            Guard.ArgumentNotNull(type, "type");
            Type = type;
            Value = value;
        }

        public ParameterTypeId Type { get; private set; }

        public string Value { get; private set; }
    }

    /// <summary>
    /// A query for the values of one parameter type, limited to those that go with the given
    /// values of other types.
    /// </summary>
    public class FilteredParameterQuery
    {
        public FilteredParameterQuery(ParameterTypeId parameterType, IEnumerable<ParameterValue> filters)
        {
            Guard.ArgumentNotNull(parameterType, "parameterType");
            ParameterType = parameterType;
            Filters = (filters ?? Enumerable.Empty<ParameterValue>()).ToList().AsReadOnly();
        }

        public ParameterTypeId ParameterType { get; private set; }

        public IList<ParameterValue> Filters { get; private set; }
    }

    /// <summary>
    /// The key the server knows a statistic (with its parameter values) by.
    /// </summary>
    public class StatisticKey
    {
        public StatisticKey(string uriString)
        {
            Guard.ArgumentNotNullOrEmptyString(uriString, "uriString");
            UriString = uriString;
        }

        public string UriString { get; private set; }
    }

    /// <summary>
    /// One column of drill-down data: a name and its values, one per row.
    /// </summary>
    public class DrillDownDataEntry
    {
        public DrillDownDataEntry(string name, IEnumerable<string> values)
        {
            Guard.ArgumentNotNull(name, "name");
            Name = name;
            Values = (values ?? Enumerable.Empty<string>()).ToList().AsReadOnly();
        }

        public string Name { get; private set; }

        public IList<string> Values { get; private set; }
    }

    /// <summary>
    /// The answer to a drill-down query.
    /// </summary>
    public class DrillDownData
    {
        public DrillDownData(IEnumerable<DrillDownDataEntry> types)
        {
            Types = (types ?? Enumerable.Empty<DrillDownDataEntry>()).ToList().AsReadOnly();
        }

        public IList<DrillDownDataEntry> Types { get; private set; }
    }

    /// <summary>
    /// A drill-down of statistics. The server holds one answer per statistic key, handed over with
    /// the static SetDrillDownData by whoever plays the server; every DrillDown queries those, and a
    /// key with no answer gives empty data.
    /// </summary>
    public class DrillDown
    {
        private static readonly object _Lock = new object();
        private static readonly Dictionary<string, DrillDownData> _Data = new Dictionary<string, DrillDownData>();

        public static void SetDrillDownData(string statisticKey, DrillDownData data)
        {
            Guard.ArgumentNotNullOrEmptyString(statisticKey, "statisticKey");
            Guard.ArgumentNotNull(data, "data");
            lock (_Lock)
            {
                _Data[statisticKey] = data;
            }
        }

        public DrillDownData GetDrillDownData(Session session, string statisticKey)
        {
            Guard.ArgumentNotNull(session, "session");
            Guard.ArgumentNotNullOrEmptyString(statisticKey, "statisticKey");
            if (session.ConnectionState != ConnectionState.Up)
            {
                throw new SessionDisconnectedException("The session is not connected.");
            }

            lock (_Lock)
            {
                DrillDownData data;
                return _Data.TryGetValue(statisticKey, out data) ? data : new DrillDownData(null);
            }
        }
    }
}
