// Stand-in for the maker's view-state serialization (PELMEDEX.Statistics.UI.DataModel.Serialization): XML serializers per persistence model type, the serialized entries, saved forms of statistic groups and parameter values, and hydration results.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using PELMEDEX.IceLib.Statistics;
using PELMEDEX.Statistics.UI.DataModel.Parameters;

namespace PELMEDEX.Statistics.UI.DataModel.Serialization
{
    // One serialized object: the full name of its type and its XML.
    public class SerializedType
    {
        public string TypeName { get; set; }

        public string Data { get; set; }
    }

    // Writes and reads objects of one type as XML with the serializer it is given.
    public class Serializer<T>
    {
        private readonly XmlSerializer _XmlSerializer;

        public Serializer(XmlSerializer xmlSerializer)
        {
            Guard.ArgumentNotNull(xmlSerializer, "xmlSerializer");

            _XmlSerializer = xmlSerializer;
        }

        internal string Serialize(T value)
        {
            using (var text = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true }))
                {
                    _XmlSerializer.Serialize(writer, value);
                }
                return text.ToString();
            }
        }

        internal T Deserialize(string xml)
        {
            using (var text = new StringReader(xml))
            using (XmlReader reader = XmlReader.Create(text))
            {
                return (T)_XmlSerializer.Deserialize(reader);
            }
        }
    }

    // The serializer of each persistence model type, as the modules register them.
    public static class SerializerMap
    {
        private static readonly object _Lock = new object();
        private static readonly Dictionary<Type, Func<object>> _Factories = new Dictionary<Type, Func<object>>();
        private static readonly Dictionary<Type, object> _Serializers = new Dictionary<Type, object>();

        // Registers the factory of T's serializer; it is called once, when T is first written or read.
        public static void Populate<T>(Func<Serializer<T>> serializerFactory)
        {
            Guard.ArgumentNotNull(serializerFactory, "serializerFactory");

            lock (_Lock)
            {
                _Factories[typeof(T)] = () => serializerFactory();
                _Serializers.Remove(typeof(T));
            }
        }

        public static SerializedType SerializeType<T>(this T value)
        {
            return new SerializedType { TypeName = typeof(T).FullName, Data = GetSerializer<T>().Serialize(value) };
        }

        // Reads the last entry written for T; throws ArgumentException when there is none.
        public static T DeserializeType<T>(this IEnumerable<SerializedType> serializedData)
        {
            Guard.ArgumentNotNull(serializedData, "serializedData");

            SerializedType entry = serializedData.LastOrDefault(st => st != null && st.TypeName == typeof(T).FullName);
            if (entry == null)
            {
                throw new ArgumentException("The serialized data hold no " + typeof(T).FullName + ".", "serializedData");
            }
            return GetSerializer<T>().Deserialize(entry.Data);
        }

        private static Serializer<T> GetSerializer<T>()
        {
            lock (_Lock)
            {
                object serializer;
                if (!_Serializers.TryGetValue(typeof(T), out serializer))
                {
                    Func<object> factory;
                    if (!_Factories.TryGetValue(typeof(T), out factory))
                    {
                        throw new InvalidOperationException("No serializer is registered for " + typeof(T).FullName + ".");
                    }
                    serializer = factory();
                    _Serializers.Add(typeof(T), serializer);
                }
                return (Serializer<T>)serializer;
            }
        }
    }

    // The result a view model gives for restoring its saved state.
    public interface IHydrationResult
    {
    }

    public class HydrationSuccess : IHydrationResult
    {
    }

    public class HydrationFailure : IHydrationResult
    {
    }

    // A result that is known only once the saved state has been verified; Result is null until then.
    public class HydrationVerifying : IHydrationResult, INotifyPropertyChanged
    {
        private HydrationVerificationResult? _Result;

        public enum HydrationVerificationResult
        {
            Success,
            SuccessValidated,
            Valid,
            Failed,
            Remove,
            Invalid_And_Remove
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public HydrationVerificationResult? Result
        {
            get { return _Result; }
            set
            {
                if (value == _Result)
                {
                    return;
                }
                _Result = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Result"));
                }
            }
        }
    }

    // A named value attached to a saved object, as text.
    public class AttachedSerializationValue
    {
        public string Key { get; set; }

        public string Type { get; set; }

        public string Value { get; set; }
    }

    // The values attached to the saved items of type T.
    public class AttachedSerializationValueContainer<T>
    {
        public AttachedSerializationValueContainer()
        {
            AdditionalInfoContainers = new List<AttachedSerializationValue>();
        }

        public List<AttachedSerializationValue> AdditionalInfoContainers { get; set; }
    }

    // The saved form of a statistic group: its id, whether it is expanded and the ids of its visible
    // statistics.
    public class StatisticGroupSerializer
    {
        public StatisticGroupSerializer()
        {
            Statistics = new List<string>();
            AdditionalInfoContainer = new AttachedSerializationValueContainer<Statistic>();
        }

        public string Id { get; set; }

        public bool Expanded { get; set; }

        public List<string> Statistics { get; set; }

        public string StatisticConverterType { get; set; }

        public string StatisticComparerType { get; set; }

        public AttachedSerializationValueContainer<Statistic> AdditionalInfoContainer { get; set; }

        public void FromStatisticGroup(StatisticGroup statisticGroup)
        {
            Guard.ArgumentNotNull(statisticGroup, "statisticGroup");

            Id = statisticGroup.GroupId;
            Expanded = statisticGroup.Expanded;
            Statistics = statisticGroup[StatisticVisibility.Visible]
                .Where(statistic => statistic.StatisticDefinition != null)
                .Select(statistic => statistic.StatisticDefinition.Id)
                .ToList();
        }

        // Shows the saved statistics of the group and hides the others.
        public void UpdateStatisticGroup(StatisticGroup statisticGroup)
        {
            Guard.ArgumentNotNull(statisticGroup, "statisticGroup");

            statisticGroup.UpdateVisibleStatistics(Statistics);
            statisticGroup.Expanded = Expanded;
        }

        // True when the catalog has the group and every saved statistic of it.
        public bool VerifyStatisticGroup()
        {
            StatisticCategory category = IoCStatistic.Resolve<StatisticKeyResolver>().Categories.FirstOrDefault(c => c.Id == Id);
            if (category == null)
            {
                return false;
            }
            var ids = new HashSet<string>(category.StatisticDefinitions.Select(definition => definition.Id));
            return (Statistics ?? new List<string>()).All(ids.Contains);
        }
    }

    // The saved form of a parameter value: the value and the id of its parameter type.
    public class ParameterValueSerializer
    {
        public ParameterValueSerializer()
        {
        }

        // A null value gives an empty entry, which ToParameterValue gives back as null.
        public ParameterValueSerializer(IStatisticParameterValue parameterValue)
        {
            if (parameterValue != null)
            {
                FromParameterValue(parameterValue);
            }
        }

        public string Value { get; set; }

        public StatisticParameterType ParameterType { get; set; }

        public void FromParameterValue(IStatisticParameterValue parameterValue)
        {
            Guard.ArgumentNotNull(parameterValue, "parameterValue");

            Value = parameterValue.Value;
            ParameterType = new StatisticParameterType(parameterValue.ParameterType);
        }

        // The value restored; null when no parameter type was saved.
        public IStatisticParameterValue ToParameterValue()
        {
            if (ParameterType == null || string.IsNullOrEmpty(ParameterType.IdString))
            {
                return null;
            }
            return StatisticParameterValueFactory.CreateStatisticParameter(new ParameterTypeId(ParameterType.IdString), Value, null);
        }
    }
}

namespace PELMEDEX.Statistics.UI.DataModel.Parameters
{
    // The saved form of a parameter type: its id text.
    public class StatisticParameterType
    {
        private StatisticParameterType()
        {
        }

        public StatisticParameterType(ParameterTypeId parameterTypeId)
        {
            Guard.ArgumentNotNull(parameterTypeId, "parameterTypeId");

            IdString = parameterTypeId.Id;
        }

        public string IdString { get; set; }
    }
}
